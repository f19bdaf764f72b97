/*
 * Manages the overlays and destruction paths of a board tile. Each Enable* method finds or creates
 * child sprites named "Chain" (and "Chain2" for clouds, "SpiderChainB"/"SpiderChainF" for the
 * spider's life bar), sets their sprite and records the overlay kind in chainType, which every Is*
 * predicate reads back. DisableChain clears chainType to 0 and tells the top banner to recount its
 * targets. SetBombCounter, UpdateBombCounter and DisableBomb share _bombCounter and
 * _bombCounterLabel. DestroyMeByPower guards with IsDestroying and HaveDestroyedByPower, then
 * hands the tile to the first per-kind destroy method whose test matches.
 */
using UnityEngine;
using Facebook.Unity;

/**
 * 游戏水果类
 * 各个水果的显示与销毁相关控制
 */
public partial class GameCube : MonoBehaviour
{
    public bool HaveDestroyed
    {
        get {return haveDestroyed;}
        set{haveDestroyed = value;}
    }

    /// <summary>
    /// DestroyMeByPower sets this before dispatching, so every later power hit on the same tile
    /// stops at its check; only clearing it lets power reach the tile again.
    /// </summary>
    public bool HaveDestroyedByPower
    {
        get {return haveDestroyedByPower;}

        set{haveDestroyedByPower = value;}
    }
    public bool PowerFruitsLiveOneStepFlag
    {
        get{ return powerFruitsLiveOneStepFlag; }
        set{ powerFruitsLiveOneStepFlag = value; }
    }

    /// <summary>
    /// DestroyMeKey does nothing unless this holds.
    /// </summary>
    public bool IsKeyCube(){
        return _type == 867;
    }

    public void ShowDestroyStarParticle(){
    }

    /// <summary>
    /// The "Chain" child is reused when present, otherwise built from FruitChainPrefab at the tile
    /// centre and scaled to the engine's tile size; chainType 4 is what IsChain4 and
    /// IsChainedSingle test.
    /// </summary>
    public void EnableChain4()
    {
		UISprite tmpChain;
		if(transform.FindChild("Chain") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
        // Only a negative index is replaced, so a value already chosen, 0 included, survives
        // repeated calls.
        if(_cubeRandomIndex<0)
        {
            _cubeRandomIndex = UnityEngine.Random.Range(1, 6); //1~5
        }

		tmpChain.spriteName = "CubeWoodChain4";
        chainType = 4;
    }

    /// <summary>
    /// Same steps as EnableChain4, with its own sprite and chainType 5.
    /// </summary>
    public void EnableChain5()
    {
		UISprite tmpChain;
		if(transform.FindChild("Chain") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
        if(_cubeRandomIndex<0)
        {
            _cubeRandomIndex = UnityEngine.Random.Range(1, 6); //1~5
        }

		tmpChain.spriteName = "CubeWoodChain5";
        chainType = 5;
    }

    /// <summary>
    /// Unlike EnableChain4 and EnableChain5, no random index is drawn; chainType 6 is what
    /// IsChainHoney tests.
    /// </summary>
    public void EnableChainHoney()
    {
		UISprite tmpChain;
		if(transform.FindChild("Chain") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "CubeHoney";
        chainType = 6;
    }

    public void ChangeChainFromSpiderToSpiderNet(){   //GameEngine.PLAY_STATE_SPIDER_MISSION状态下 蜘蛛网换成限制步数蜘蛛网
        // Both life-bar children go first, then "Chain" is reused or made and turned into the net,
        // leaving chainType 12 as after EnableChainSpiderNet.
        UISprite tmpChain;
        if(transform.FindChild("SpiderChainF") != null)
        {
            GameObject destroyObj;
            destroyObj = transform.FindChild("SpiderChainF").gameObject;
            Destroy (destroyObj);
        }
        if(transform.FindChild("SpiderChainB") != null)
        {
            GameObject destroyObj;
            destroyObj = transform.FindChild("SpiderChainB").gameObject;
            Destroy (destroyObj);
        }
        
        if(transform.FindChild("Chain") == null)
        {
            GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
            chainObj.transform.parent = transform;
            chainObj.transform.localPosition = new Vector3(0,0,0);
            chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
            chainObj.name = "Chain";
            tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
        }
        else
        {
            tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
        }
        
        tmpChain.spriteName = "CubeSpiderNet";
        chainType = 12;
    }

	/// <summary>
	/// DisableChain only queues the old "Chain" for destruction, since Destroy takes effect at the
	/// end of the frame, so FindChild would still find it; renaming it to "ChainRemoved" makes the
	/// next lookup miss it and a fresh chain with a life bar is built. DisableChain also resets
	/// chainType to 0 before it is set to CHAIN_SPIDER below.
	/// </summary>
	public void EnableChainSpider(int currentLife)
	{
		Transform oldChain = transform.FindChild("Chain");
		DisableChain();
		if(oldChain != null)
		{
			oldChain.name = "ChainRemoved";
		}
		UISprite tmpChain;
		if(transform.FindChild("Chain") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate(FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
			
			// Integer division: at stage 250 the maximum is 5 + 2 = 7; every stage below 100 gives
			// 5.
			SpiderMaxLive = 5 + UserManager.GetInstance().Stage / 100;
			SpiderLife = currentLife;
			
			// barOffsetX is used as the y coordinate below, so both bars sit 30 units above the
			// tile centre; width and height are scale values in those units.
			int barOffsetX = 30;
			int barWidth = 60;
			int barHeight = 6;
			
			// add spiderlifebar bg
			chainObj = (GameObject)Instantiate(FruitChainPrefab);
			chainObj.transform.parent = transform;
			chainObj.name = "SpiderChainB";
			_spiderLifeBarBg = chainObj.GetComponent(typeof(UISprite)) as UISprite;
			// Depth 16 for the background and 17 for the foreground keep the fill bar drawn over
			// it.
			_spiderLifeBarBg.type = UISprite.Type.Filled;
			_spiderLifeBarBg.spriteName = "CubeBear_Bg";
			_spiderLifeBarBg.depth = 16;
			
			_spiderLifeBarBg.transform.localScale = new Vector3(barWidth, barHeight, 1);
			_spiderLifeBarBg.transform.localPosition = new Vector3(0, barOffsetX, 0);
			
			// add spiderlifebar fg
			chainObj = (GameObject)Instantiate(SliderSpritePrefab);
			chainObj.transform.parent = transform;
			chainObj.name = "SpiderChainF";
			_spiderLifeBarFg = chainObj.GetComponent(typeof(UISprite)) as UISprite;
			_spiderLifeBarFg.spriteName = "CubeBear_Fg_1";
			_spiderLifeBarFg.depth = 17;
			
			_spiderLifeBarFg.transform.localScale = new Vector3(barWidth, barHeight, 1);
			_spiderLifeBarFg.transform.localPosition = new Vector3(0, barOffsetX, 0);
			
			_spiderLifeBarFg.fillAmount = 1;
		}
		else
		{
			tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "CubeSpider1";
		chainType = CHAIN_SPIDER;
	}

	/// <summary>
	/// Named as the onComplete of the tween in EnableChainSpiderNet; iTween calls it by that string
	/// on this gameObject, so renaming it means changing that string too.
	/// </summary>
	private void SpiderNetTweenComplete()
	{
		
	}
	
	/// <summary>
	/// Any chain counted by IsChained, another net included, stops the net from being laid.
	/// </summary>
	public void EnableChainSpiderNet()
	{
		if(IsChained()){
			return;
		}
		
		UISprite tmpChain;
		if(transform.FindChild("Chain") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			// The net starts at zero scale and iTween grows it to the tile size over half a second
			// with an elastic ease.
			chainObj.transform.localScale = new Vector3(0, 0, 0);
			iTween.ScaleTo(chainObj, iTween.Hash("scale",new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1),
			                                            "time",0.5f,
			                                             "islocal",true, "easetype", iTween.EaseType.easeOutElastic,
			                                             "onComplete", "SpiderNetTweenComplete",
			                                             "onCompleteTarget", gameObject));

			chainObj.name = "Chain";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "CubeSpiderNet";
        chainType = 12;
    }

    /// <summary>
    /// A cloud uses two children: "Chain" carries the level sprite and "Chain2" the shared bottom
    /// sprite; chainType 7, 8 or 9 marks cloud levels 1 to 3, all of which IsCloudChained accepts.
    /// </summary>
    public void EnableChainCloud1(){
		UISprite tmpChain;
		if(transform.FindChild("Chain") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "CloudChain1";

		// Depth 14 is set whether "Chain2" was made or reused.
		if(transform.FindChild("Chain2") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain2";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain2").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "CloudChainBottom";
		tmpChain.depth = 14;

        chainType = 7;
    }
    /// <summary>
    /// Same as EnableChainCloud1 with the level 2 sprite and chainType 8.
    /// </summary>
    public void EnableChainCloud2() {
		UISprite tmpChain;
		if(transform.FindChild("Chain") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "CloudChain2";
		
		if(transform.FindChild("Chain2") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain2";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain2").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "CloudChainBottom";
		tmpChain.depth = 14;
		
		chainType = 8;
    }
    /// <summary>
    /// Same as EnableChainCloud1 with the level 3 sprite and chainType 9.
    /// </summary>
    public void EnableChainCloud3() {
		UISprite tmpChain;
		if(transform.FindChild("Chain") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "CloudChain3";
		
		if(transform.FindChild("Chain2") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain2";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain2").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "CloudChainBottom";
		tmpChain.depth = 14;
		
		chainType = 9;
    }
	
	/// <summary>
	/// Removes only "Chain" and "Chain2"; the spider life-bar children and the bomb counter label
	/// stay. With chainType 0 every Is* chain predicate returns false, after which the top banner
	/// updates its targets.
	/// </summary>
	public void DisableChain()
	{
		if(transform.FindChild("Chain") == null)
		{
		}
		else
		{
			GameObject destroyObj;
			destroyObj = transform.FindChild("Chain").gameObject;
			Destroy (destroyObj);
		}
		
		if(transform.FindChild("Chain2") ==null)
		{
		}
		else
		{
			GameObject destroyObj;
			destroyObj = transform.FindChild("Chain2").gameObject;
			Destroy (destroyObj);
		}
		chainType = 0;
		GameTopBannerView.GetInstance().UpdateTargetObj();
		return ;
	}

	/// <summary>
	/// The chain sprite's starting local rotation is kept in origRotation; chainType 10 is what
	/// IsChainLock tests.
	/// </summary>
	public void EnableChainLock()
	{
		UISprite tmpChain;
		if(transform.FindChild("Chain") == null)
		{
			GameObject chainObj= ((GameObject)Instantiate (FruitChainPrefab));
			chainObj.transform.parent = transform;
			chainObj.transform.localPosition = new Vector3(0,0,0);
			chainObj.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chainObj.name = "Chain";
			tmpChain = chainObj.GetComponent(typeof(UISprite)) as UISprite;
		}
		else
		{
			tmpChain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		tmpChain.spriteName = "ChainLock";
		origRotation = tmpChain.transform.localRotation;
		chainType = 10;
	}
	
	/// <summary>
	/// chainType codes as set here: 1 to 5 single chains, 6 honey, 7 to 9 cloud levels, 10 lock,
	/// CHAIN_SPIDER the spider, 12 the spider net.
	/// </summary>
	public bool IsChain1(){
		if(chainType == 1)
			return true;
		return false;
	}
	public bool IsChain2(){
		if(chainType == 2)
			return true;
		return false;
	}
	public bool IsChain3(){
		if(chainType == 3)
			return true;
		return false;
	}
	public bool IsChain4(){
		if(chainType == 4)
			return true;
		return false;
	}
	public bool IsChain5(){
		if( chainType == 5)
			return true;
		return false;
	}
	public bool IsChainHoney(){
		if( chainType == 6)
			return true;
		return false;
	}
	public bool IsChainSpider()
	{
        if (chainType == CHAIN_SPIDER)
		    return true;
		
		return false;
	}
	public bool IsChainSpiderNet(){
		if(chainType == 12)
			return true;
		
		return false;
	}
	public bool IsCloudChained(){
		if(chainType == 7 || chainType == 8 || chainType == 9)
			return true;
		return false;
	}
	public bool IsChainCloud1(){
		if(chainType == 7)
			return true;
		return false;
	}
	public bool IsChainCloud2(){
		if(chainType == 8)
			return true;
		return false;
	}
	public bool IsChainCloud3(){
		if(chainType == 9)
			return true;
		return false;
	}
	/// <summary>
	/// True for codes 1 to 5 only.
	/// </summary>
	public bool IsChainedSingle(){
		if(chainType == 2 || chainType == 1 || chainType == 3 || chainType == 4 || chainType == 5)
			return true;
		return false;
	}							  
	/// <summary>
	/// Accepts every code set in this file and rejects 0, the value DisableChain leaves.
	/// </summary>
	public bool IsChained(){
        if (chainType == 2 || chainType == 1 || chainType == 3 || chainType == 4 || chainType == 5 || chainType == 6
		          || chainType == 7 || chainType == 8 || chainType == 9 || chainType == 10 || chainType == CHAIN_SPIDER 
		          || chainType == 12)
			return true;
		return false;
    }

	public int GetBombCounter(){
		return _bombCounter;
	}

	/// <summary>
	/// The label is made once, at (-3, -14) with depth 150; its colour is picked from _type only
	/// then: 111 green, 136 white, 161 yellow, 186 orange, any other type keeping the prefab
	/// colour. Later calls reuse it and only change the count and text.
	/// </summary>
	public void SetBombCounter(int c){
		// add bombcounterlabel
		if(transform.FindChild("bombCounter") != null)
		{
			_bombCounterLabel = transform.FindChild("bombCounter").GetComponent(typeof(UILabel)) as UILabel;
		}
		else
		{
			GameObject tmpObj= ((GameObject)Instantiate (bombCounterLabelPrefab));
			tmpObj.transform.parent = transform;
			tmpObj.transform.localPosition = new Vector3(-3,-14,0);
			tmpObj.transform.localScale = new Vector3(20, 20, 1);
			tmpObj.name = "bombCounter";
			_bombCounterLabel = tmpObj.GetComponent(typeof(UILabel)) as UILabel;
			_bombCounterLabel.depth = 150;
			
			switch(_type)
			{
				case 111:
					_bombCounterLabel.color = new Color(0.0f, 1.0f, 0.0f, 1.0f);
					break;
				case 136:
					_bombCounterLabel.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					break;
				case 161:
					_bombCounterLabel.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
					break;
				case 186:
					_bombCounterLabel.color = new Color(1.0f, 0.5f, 0.0f, 1.0f);
					break;
			}
		}
		_bombCounter =c;
		_bombCounterLabel.text = c.ToString();
	}

	/// <summary>
	/// The label goes and its reference is cleared, which turns UpdateBombCounter into a no-op;
	/// _bombCounter keeps its value.
	/// </summary>
	public void DisableBomb(){
		if(transform.FindChild("bombCounter") != null)
		{
			GameObject destroyObj;
			destroyObj = transform.FindChild("bombCounter").gameObject;
			Destroy (destroyObj);
		}
		_bombCounterLabel = null;
	}
	
	/// <summary>
	/// Example: a counter of 3 becomes 2. The label text is not rewritten here; only the counter
	/// and the two flags change.
	/// </summary>
	public void UpdateBombCounter()
	{
		if(_bombCounterLabel == null)
		{
			return;
		}
		
		_bombCounter--;
		_bombLabelDownFlag = true;
		_bombLabelUpFlag = false;
	}

	public bool IsChainLock(){
		if(chainType == 10)
			return true;
		return false;
	}

	/// <summary>
	/// Removes the object at once, with no effect and no call to the engine.
	/// </summary>
	public void DestroyMeIm()
    {
        if (this.gameObject != null)
        {
			Destroy(this.gameObject);
		}
	}

    public void TrappedRefill()
    {
        _trappedFill = false;
    }

    /// <summary>
    /// The first test that matches wins and returns, so the order of the checks decides which
    /// handler a tile gets. normalMatchFlag reaches only the bowling, pan and bear handlers.
    /// </summary>
    public void DestroyMeByPower(bool normalMatchFlag = false)
    {
        // A tile already being destroyed is left alone, and the power flag stays unset.
        if (IsDestroying())
        {
			return;
		}

        if (HaveDestroyedByPower)
            return;
        HaveDestroyedByPower = true;

        if(IsEnemyCube())
        {
            DestroyMeEnemy();
            return;
        }

        if(IsPiggyCube())
        {
            DestroyMePiggy();
            return;
        }
       
        if(IsEggyCube())
        {
            DestroyMeEggy();
            return;
        }

        // The flag is already set here, so a windmill tile takes no power damage, now or from
        // later calls.
        if(IsWindmillCube())
        {
            return;
        }

        if(IsUFOCube())
        {
            DestroyMeUFO();
            return;
        }
        
        if(IsBallCube())
        {
            DestroyMeBall();
            return;
        }
        
        // -1 is passed the same way to the sail boat, drifting bottle, ax and carriage handlers.
        if(IsSailBoatCube())
        {
            DestroyMeSailBoat(-1);
            return;
        }
        
        if(IsDartsCube())
        {
            DestroyMeDarts();
            return;
        }
        
        if(IsTwoLightCube())
        {
            DestroyMeTwoLight();
            return;
        }
        
        if(IsBugCube())
        {
            DestroyMeBug();
            return;
        }

        if(IsPigCube())
        {
            DestoryMePig(true);
            return;
        }

        if(IsMushroomCube())
        {
            DestroyMeMushroom();
            return;
        }

        if(IsFoamCube())
        {
            DestroyMeFoam();
            return;
        }

        if(IsFoamCubeFix())
        {
            DestroyMeFoamFix();
            return;
        }
        if(IsCloudWallCube())
        {
            DestroyMeCloudWall();
            return;
        }
        
        if(IsPumpkinCube())
        {
            DestroyMePumpkin();
            return;
        }
        
        if(IsHoneyPotCube())
		{
			DestroyMeHoneyPot();
			return;
		}

        if (IsCandyBoxCube())
        {
            DestroyMeCandyBox();
            return;
        }
        
        // Tested after all kinds above, so a masked tile of one of those kinds goes to that kind's
        // handler.
        if (IsMusked())
        {
			DestroyMeMusk();
			return;
		}   

		if(IsCandyPotCube())
		{
			DestroyMeCandyPot();
			return;
		}

		if(IsDriftingBottleCube())
		{
			DestroyMeDriftingBottle(-1);
			return;
		}
        if(IsFireCube())
        {
            DestroyMeFire();
            return;
        }

        if(IsHatCube())
        {
            DestroyMeHat();
            return;
        }

        if(IsFlowerCube())
        {
            DestroyMeFlower();
            return;
        }

        if(IsIceHeartCube())
        {
            DestroyMeIceHeart();
            return;
        }
        
        if(IsAXCube())
        {
            DestroyMeAx(-1);
            return;
        }

        if(IsWasherCube())
        {
            DestroyMeWasher();
            return;
        }

        if(IsEggyPotCube())
        {
            DestroyMeEggyPot();
            return;
        }
        
        if(IsBowlingCubeAll())
        {
            DestroyMeBowling(normalMatchFlag);
            return;
        }
        
        if(IsPanCubeAll())
        {
            DestroyMePan(normalMatchFlag);
            return;
        }
        
        if(IsBearCubeAll())
        {
            DestroyMeBear(normalMatchFlag);
            return;
        }

        if(IsBallSpotCube())
        {
            DestroyMeBallSpot();
            return;
        }

        if(IsCrossBowCube())
        {
            DestroyMeCrossBow();
            return;
        }

        if(IsCarriageCube())
        {
            DestroyMeCarriage(-1);
            return;
        }

        if(IsSnowMonsterCube())
        {
            DestroyMeSnowMonster();
            return;
        }

        if(IsSpreadIceSourceCube())
        {
            DestroyMeSpreadIceSource();
            return;
        }
        
        if(IsSoapCube())
        {
            DestroyMeSoap();
            return;
        }

        if(IsEggCube())
        {
            DestroyMeEgg();
            return;
        }

        // Reached only by tiles that matched none of the kinds above: each power hit on a trapped
        // tile adds 5.
        if (Trapped) //Increase destroy score
        {
            TrappedCredit += 5;
        }

        // Only types below 10 and type 64 are destroyed here; any other type leaves with the power
        // flag set and nothing else done.
        if (_type < 10 || _type == 64)
        {
            // destroy me
            DestroyMe(0, true);
            return;
        }
    }
    
    
    /// <summary>
    /// Type 65 is destroyed at once and, with gatherFlag, the engine births a pig bullet from this
    /// cell and position with count 1 and this type. Other pig types only set pigDestroyFlag; when
    /// CheckChainDestroy returns true the tile is left as it is.
    /// </summary>
    public void DestoryMePig(bool gatherFlag = true)
    {
        if(!IsPigCube())
        {
            return;
        }
        
        if(CheckChainDestroy())
        {
            return;
        }

		pigDestroyFlag = true;

        if(_type == 65)
        {
            DestroyMeNoDelay();
            if(gatherFlag)
            {
                GameEngine.GetInstance().BirthPigBulletRandom(_xCo, _yCo, transform.position, 1, _type);
            }
            return;
        }
    }

    /// <summary>
    /// Marks the tile as destroying, plays the destroy effect and notifies at once instead of
    /// waiting on the pending-destroy frame count.
    /// </summary>
    public void DestroyMeNoDelay(){
        _destroying = true;

        InvokeDestroyEffect(true);
        NotifyDestroyed(false);//DestroyCubeCurrentFrameFlag changed when move to mid
    }

    //能量水果消除飞到随机一个有分值的方块
    public void FruitPowerFlyToRandomFruit()
    {
        // Tiles that are not power tiles send nothing.
        if (!this.IsPowerCube())
            return;

        // The instance is first placed as a child at the tile centre so it starts where the tile
        // is, then moved under the power panel, which keeps its world position.
        GameObject tmpObj = ((GameObject)Instantiate (cubePowerPrefab));
        tmpObj.transform.parent = transform;
        tmpObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        
        tmpObj.transform.localPosition = new Vector3(0, 0, 0);
        
        // crash fruit fly to powerPanel
        tmpObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
        // Only z is reset, in the power panel's space.
        tmpObj.transform.localPosition = new Vector3(tmpObj.transform.localPosition.x, tmpObj.transform.localPosition.y, 0);
        
        CubePowerScript cps = tmpObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;

        // Each set power flag is cleared, and when several are set the last checked wins: bomb 1,
        // bomb5 6, row 2, column 3, this type 5. Example: row and column both set gives PowerType
        // 3 and clears both.
        if (_powerBomb)
        {
            cps.PowerType = 1;
            _powerBomb = false;
        }

        if (_powerBomb5)
        {
            cps.PowerType = 6;
            _powerBomb5 = false;
        }
        
        if (PowerDestroyRow)
        {
            cps.PowerType = 2;
            PowerDestroyRow = false;
        }
        
        if (_powerDestroyColum)
        {
            cps.PowerType = 3;
            _powerDestroyColum = false;
        }

        if (_powerDestroyThisType)
        {
            cps.PowerType = 5;
            _powerDestroyThisType = false;
        }

        cps.FlyToRandomFruit();
	}
    
    /// <summary>
    /// A second call returns after StopSniff, as _pendingDestroy is set by the first; the frame
    /// count restarts at 0 for the pending destroy.
    /// </summary>
    public void DestroyMeExt(int score, int flyIndex)
	{
		StopSniff();
        if (_pendingDestroy)
        {
            return;
        }
        
        _pendingDestroy = true;
        _pendingDestroyFrameCount = 0;

        InvokeDestroyEffect(true);
        Focus = false;
    }
    
    /// <summary>
    /// The engine is told of the destruction with the tile's current and last coordinates, and the
    /// object is removed in the same frame with no effect played.
    /// </summary>
    public void DestroyMeKey(){
        if (!IsKeyCube()){
            return;
        }
        
        GameEngine.GetInstance().DestroyCubeCurrentFrameFlag = true;
        
        GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
        Destroy(gameObject);
    }
}
