/*
 * Runs a cube's case, trapped and hint behaviour and exposes state fields declared elsewhere in
 * the class. A case cube counts jewels until it reaches its target and then reports itself
 * destroyed to GameEngine, sometimes first launching a gather bullet toward the top banner. A
 * trapped cube builds or reuses named child objects (CubeTrappedBg, CubeTrappedBg1, CubeTrappedFg)
 * for its overlay and countdown label, and releasing it updates StageManager's rescue count. The
 * TrappedCredit setter writes to _trappedLabel, so Trapped should be set true first to bind the
 * label. HintWithDirection starts an iTween chain that HintDotMoveComplete keeps going until the
 * dot has made two laps.
 */
using UnityEngine;

public partial class GameCube:MonoBehaviour
{
	/// <summary>
	/// Fill sprite of the trap background, rebound on each Trapped set; after a release it refers
	/// to the last background child found.
	/// </summary>
	UIFilledSprite _trappedFillSprite;
	UILabel _trappedLabel;
    /// <summary>
    /// Jewels gathered so far, compared against _caseTargetCredit.
    /// </summary>
    int _caseCredit;
	UISprite _caseNumSprite;
	
	/// <summary>
	/// Adds one jewel; on reaching the target it hides the counter, may launch a gather bullet,
	/// then notifies the engine and destroys this cube, otherwise shows what remains (target 5,
	/// credit 2 gives "+3").
	/// </summary>
	public void CaseAddJewel()
	{
		_caseCredit++;
		// Using >= means a jewel past the target still completes the case.
		if(_caseCredit >= _caseTargetCredit)
		{
            _caseNumSprite.alpha = 0;
         

            if (StageManager.GetInstance().IsGatherCase())
            {
                GameObject gatherBullet = GameObject.Instantiate(GatherBulletPrefab) as GameObject;
                // Parenting to the grandparent rather than this cube keeps the bullet alive when
                // this cube is destroyed below, since Unity destroys children with their parent.
                gatherBullet.transform.parent = this.transform.parent.parent;
                gatherBullet.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
                gatherBullet.transform.localScale = new Vector3(1f, 1f, 1f);

                UISprite gatherBulletSprite = ((UISprite)gatherBullet.transform.FindChild("s").GetComponent(typeof(UISprite)));

                // Type 3 and any unlisted type use the plain "caseFull" sprite.
                switch (_caseCubeType)
                {
                    case 1:
                        gatherBulletSprite.spriteName = "caseFull_1";
                        break;
                    case 2:
                        gatherBulletSprite.spriteName = "caseFull_2";
                        break;
                    case 4:
                        gatherBulletSprite.spriteName = "caseFull_4";
                        break;
                    case 5:
                        gatherBulletSprite.spriteName = "caseFull_5";
                        break;
                    case 6:
                        gatherBulletSprite.spriteName = "caseFull_6";
                        break;
                    default:
                        gatherBulletSprite.spriteName = "caseFull";
                        break;
                }
                gatherBulletSprite.depth = 50;

                // The first gather slot from 1 to 4 whose type is 880 supplies the bullet's
                // target; if none matches, targetTransform and cubeType stay unset.
                if (StageManager.GetInstance().GetGatherType(1) == 880)
                {
                    ((GatherBullet)gatherBullet.GetComponent(typeof(GatherBullet))).targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
                    ((GatherBullet)gatherBullet.GetComponent(typeof(GatherBullet))).cubeType = 880;
                }
                else if (StageManager.GetInstance().GetGatherType(2) == 880)
                {
                    ((GatherBullet)gatherBullet.GetComponent(typeof(GatherBullet))).targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
                    ((GatherBullet)gatherBullet.GetComponent(typeof(GatherBullet))).cubeType = 880;
                }
                else if (StageManager.GetInstance().GetGatherType(3) == 880)
                {
                    ((GatherBullet)gatherBullet.GetComponent(typeof(GatherBullet))).targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
                    ((GatherBullet)gatherBullet.GetComponent(typeof(GatherBullet))).cubeType = 880;
                }
                else if (StageManager.GetInstance().GetGatherType(4) == 880)
                {
                    ((GatherBullet)gatherBullet.GetComponent(typeof(GatherBullet))).targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
                    ((GatherBullet)gatherBullet.GetComponent(typeof(GatherBullet))).cubeType = 880;
                }
                
            }

			// Notify runs before Destroy, and Unity defers the actual destruction to the end of
			// the frame, so the engine still sees this object during the call.
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo,_yCo,this.gameObject,_lastCOX,_lastCOY,false);
			GameObject.Destroy(this.gameObject);
		}
		else
		{
			_caseNumSprite.spriteName = "+" + (_caseTargetCredit - _caseCredit).ToString();
		}
	}
	/// <summary>
	/// Same test as CaseAddJewel uses for completion.
	/// </summary>
	public bool CaseFull()
	{
		return _caseCredit >= _caseTargetCredit;
	}
    public int GetCaseCubeType()
    { 
      return _caseCubeType;
    }

    /// <summary>
    /// Destroys any earlier dot so a cube has one at a time, picks four corner points (x,y pairs in
    /// units of BALL_SPOT_SCALE_5) for direction 1 to 4, and starts the dot at the fourth point
    /// moving to the first; any other direction keeps the previous hintPos.
    /// </summary>
    public GameObject HintWithDirection(int direct)
    {
        if (hintDot != null)
        {
            GameObject.Destroy(hintDot);
        }
        switch (direct)
        { 
            case 3:
                // With S as the scale, direction 3 gives (-S,3S), (S,3S), (S,-S), (-S,-S): a
                // rectangle 2S wide and 4S tall reaching above the cube.
                hintPos = new int[]{ -BALL_SPOT_SCALE_5, 3 * BALL_SPOT_SCALE_5, BALL_SPOT_SCALE_5, 3 * BALL_SPOT_SCALE_5, 
                                     BALL_SPOT_SCALE_5, -BALL_SPOT_SCALE_5, -BALL_SPOT_SCALE_5, -BALL_SPOT_SCALE_5};
                break;
            case 4:
                hintPos = new int[]{ -BALL_SPOT_SCALE_5, BALL_SPOT_SCALE_5, BALL_SPOT_SCALE_5, BALL_SPOT_SCALE_5, 
                                     BALL_SPOT_SCALE_5, -3 * BALL_SPOT_SCALE_5, -BALL_SPOT_SCALE_5, -3 * BALL_SPOT_SCALE_5};
                break;
            case 1:
                hintPos = new int[]{ -3 *  BALL_SPOT_SCALE_5,  BALL_SPOT_SCALE_5,  BALL_SPOT_SCALE_5,  BALL_SPOT_SCALE_5, 
                                     BALL_SPOT_SCALE_5, -BALL_SPOT_SCALE_5, -3 * BALL_SPOT_SCALE_5, -BALL_SPOT_SCALE_5};
                break;
            case 2:
                hintPos = new int[]{ -BALL_SPOT_SCALE_5, BALL_SPOT_SCALE_5, 3 * BALL_SPOT_SCALE_5, BALL_SPOT_SCALE_5, 
                                     3 * BALL_SPOT_SCALE_5, -BALL_SPOT_SCALE_5, -BALL_SPOT_SCALE_5, -BALL_SPOT_SCALE_5};
                break;
        }

        hintIndex = 0;
        hintDot = GameObject.Instantiate(hintDotPrefab) as GameObject;
        hintDot.transform.parent = this.transform;
        hintDot.transform.localScale = new Vector3(1, 1, 1);
        hintDot.transform.localPosition = new Vector3(hintPos[6], hintPos[7], -10);
        
        // onCompleteTarget makes iTween call HintDotMoveComplete on this cube when the 0.4 second
        // move ends.
        iTween.MoveTo(hintDot, iTween.Hash("position", new Vector3(hintPos[hintIndex * 2], hintPos[hintIndex * 2 + 1], -10), "time", 0.4f, "easetype", iTween.EaseType.linear, "islocal", true, "onComplete", "HintDotMoveComplete", "onCompleteTarget", this.gameObject));
        hintIndex += 1;
        return hintDot;
    }

    /// <summary>
    /// Moves to point hintIndex%4 each time; the first move used index 0 and the check stops at 8,
    /// so the dot makes eight moves, two laps, then is destroyed.
    /// </summary>
    void HintDotMoveComplete()
    {
        // A destroyed GameObject compares equal to null in Unity, so a callback arriving after the
        // dot was removed stops here.
        if (hintDot == null)
            return;

        if (hintIndex >= 8)
        {
            GameObject.Destroy(hintDot);
            hintDot = null;
            return;
        }

        iTween.MoveTo(hintDot, iTween.Hash("position", new Vector3(hintPos[(hintIndex%4) * 2], hintPos[(hintIndex%4) * 2 + 1], -10), "time", 0.4f, "easetype", iTween.EaseType.linear, "islocal", true, "onComplete", "HintDotMoveComplete", "onCompleteTarget", this.gameObject));
        hintIndex += 1;
    }
	
	public int TrappedType
	{
		get
		{
			return _trappedType;
		}
		set
		{
			_trappedType = value;
		}
	}

    /// <summary>
    /// Creates the debug label once from the trapped label prefab; later calls return early.
    /// </summary>
    public void InitTestLabel()
    {
        GameObject go = null;
        if(testLabel != null)
			return;

		go = GameObject.Instantiate(TrappedLabelPrefab) as GameObject;
        go.transform.parent = this.transform;
        go.transform.localPosition = new Vector3(0 , - 30, - 10);
		go.name = "TestLabel";
		testLabel = (UILabel)go.GetComponent(typeof(UILabel));
		testLabel.alpha = 1;
        testLabel.depth = 300;
        testLabel.transform.localScale = new Vector3(6, 6, 1);
    }

	/// <summary>
	/// Setting true shows the trap overlay and countdown, setting false hides them with alpha 0
	/// without destroying them.
	/// </summary>
	public bool Trapped
	{
		get
		{
			return _trapped;
		}
		set
		{
			_trapped = value;
			if(_trapped)
			{
				GameObject go = null;
				// Looking children up by name lets repeated sets reuse them instead of stacking
				// duplicates.
				if(this.transform.FindChild(@"CubeTrappedBg") != null)
				{
					go = this.transform.FindChild(@"CubeTrappedBg").gameObject;
				}
				else
				{					
					go = GameObject.Instantiate(TrappedPrefab) as GameObject;
                    go.transform.parent = this.transform;
                    go.transform.localPosition = new Vector3(0, 0, 0);
					// Scaling by the cube sprite size makes the overlay cover the cube.
					go.transform.localScale = new Vector3(GameEngine.GetInstance().GetCubeSpriteWidth(), GameEngine.GetInstance().GetCubeSpriteHeight(),1);
					go.name = @"CubeTrappedBg";
				}
				_trappedFillSprite = (UIFilledSprite)go.GetComponent(typeof(UIFilledSprite));
				// Type 1 uses the "CubeTrappedFg" sprite and every other type uses "trappedMud".
				if(_trappedType == 1)
				{
					_trappedFillSprite.spriteName = "CubeTrappedFg";
				}
				else
				{
					_trappedFillSprite.spriteName = "trappedMud";
				}
				_trappedFillSprite.fillAmount = 1;
				// Full white also restores the alpha that the false branch zeroed.
				_trappedFillSprite.color =  new Color(1,1,1,1);
				_trappedFillSprite.depth = 19;
				
				// Type 2 adds a second layer at depth 13, under the main overlay at 19 and the
				// label at 20.
				if(_trappedType == 2)
				{
					if(this.transform.FindChild(@"CubeTrappedBg1") != null)
					{
						go = this.transform.FindChild(@"CubeTrappedBg1").gameObject;
					}
					else
					{
					go = GameObject.Instantiate(TrappedPrefab) as GameObject;
                    go.transform.parent = this.transform;
                    go.transform.localPosition = new Vector3(0, 0, 0);
					go.transform.localScale = new Vector3(GameEngine.GetInstance().GetCubeSpriteWidth(), GameEngine.GetInstance().GetCubeSpriteHeight(),1);
					go.name = @"CubeTrappedBg1";
					}
					UIFilledSprite bg = (UIFilledSprite)go.GetComponent(typeof(UIFilledSprite));
					bg.spriteName = "trappedMud1";
					bg.fillAmount = 1;
					bg.color =  new Color(1,1,1,1);
					bg.depth = 13;
				}
				
				
				if(this.transform.FindChild(@"CubeTrappedFg") != null)
				{
					go = this.transform.FindChild(@"CubeTrappedFg").gameObject;
				}
				else
				{					
					go = GameObject.Instantiate(TrappedLabelPrefab) as GameObject;
                    go.transform.parent = this.transform;
					// Position is chosen only when the label is first made; a reused label keeps
					// its old position.
					if(_trappedType == 2)
					{
                    	go.transform.localPosition = new Vector3(0, - 3, - 10);
					}
					else
					{
						go.transform.localPosition = new Vector3(22 , - 30, - 10);
					}
					go.transform.localScale = new Vector3(35, 35, 1);
					go.name = @"CubeTrappedFg";
				}
				_trappedLabel = (UILabel)go.GetComponent(typeof(UILabel));
				_trappedLabel.text = (_targetTrappedCredit - _trappedCredit).ToString();
				_trappedLabel.alpha = 1;
                _trappedLabel.depth = 20;
                // This scale replaces the 35 set on creation, on every set.
                _trappedLabel.transform.localScale = new Vector3(25, 25, 1);
			}
			else
			{
				// Children are only hidden, so a later trap shows them again.
				GameObject go = null;
				if(this.transform.FindChild(@"CubeTrappedBg") != null)
				{
					go = this.transform.FindChild(@"CubeTrappedBg").gameObject;
					_trappedFillSprite = (UIFilledSprite)go.GetComponent(typeof(UIFilledSprite));
					_trappedFillSprite.fillAmount = 1;
					_trappedFillSprite.alpha = 0;
				}
				
				if(this.transform.FindChild(@"CubeTrappedBg1") != null)
				{
					go = this.transform.FindChild(@"CubeTrappedBg1").gameObject;
					_trappedFillSprite = (UIFilledSprite)go.GetComponent(typeof(UIFilledSprite));
					_trappedFillSprite.fillAmount = 1;
					_trappedFillSprite.alpha = 0;
				}
				
				if(this.transform.FindChild(@"CubeTrappedFg") != null)
				{
					go = this.transform.FindChild(@"CubeTrappedFg").gameObject;
					_trappedLabel = (UILabel)go.GetComponent(typeof(UILabel));
					_trappedLabel.alpha = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Subtracts the current credit from the target and clamps at zero, so target 5 with credit 3
	/// leaves 2, and target 2 with credit 3 gives -1, then 0, which releases the cube with gather
	/// type 22 or 23 by trap type. _trappedCredit is not reset, so another call subtracts it again.
	/// </summary>
	public void UpdateTrappedCredit()
	{
		_targetTrappedCredit -= _trappedCredit ;
		if(_targetTrappedCredit < 0)
		{
			_targetTrappedCredit = 0;
		}
		if(TargetTrappedCredit <= 0)
		{
			if(_trappedType == 1)
			{
				GameEngine.GetInstance().GatherWithType(this.transform.position,22);
			}
			else
			{
				GameEngine.GetInstance().GatherWithType(this.transform.position,23);
			}
			Trapped = false;
			StageManager.GetInstance().RescueNum ++;
		}
	}
	
	/// <summary>
	/// Below the target the label shows the remainder (target 4, credit 3 shows "1"); at or above
	/// it the cube is released, destroyed, counted as rescued and gathered, and victory is checked.
	/// </summary>
	public int TrappedCredit
	{
		get
		{
			return _trappedCredit;
		}
		set
		{
			_trappedCredit = value;
			if(_targetTrappedCredit > _trappedCredit)
			{
				_trappedLabel.text = (_targetTrappedCredit - _trappedCredit).ToString();
			}
			else
			{
				_trappedLabel.text = string.Empty;
				Trapped = false;
				DestroyMe(0,true);
				StageManager.GetInstance().RescueNum ++;
				if(_trappedType == 1)
				{
					GameEngine.GetInstance().GatherWithType(this.transform.position,22);
				}
				else
				{
					GameEngine.GetInstance().GatherWithType(this.transform.position,23);
				}
				
				// Victory is checked after RescueNum is raised so this rescue counts toward it.
				if(StageManager.GetInstance().CheckVictory() == true)
				{
					GameEngine.GetInstance().GameVictoryPending();
				}
			}
		}
	}
	
	public int FruitScore
	{
		get
		{
			return _fruitScore;
		}
		set
		{
			_fruitScore = value;
		}
	}
	public bool FireTargetted
	{
		get
		{
			return _fireTargetted;
		}
		set
		{
			_fireTargetted = value;
		}
	}
	public bool DartsTargetted
	{
		get
		{
			return _dartsTargetted;
		}
		set
		{
			_dartsTargetted = value;
		}
	}
	public bool CrossBowTargetted
	{
		get
		{
			return _crossBowTargetted;
		}
		set
		{
			_crossBowTargetted = value;
		}
	}
	public int WindmillSecNum 
	{
		get
		{
			return _windmillSecNum;
		}
		set
		{
			_windmillSecNum = value;
		}
	}
	
	public GameCube PanBaseCube
	{
		get
		{
			return _panBaseCube;
		}	
		set
		{
			_panBaseCube = value;
		}
	}
	
	public GameCube BearBaseCube
	{
		get
		{
			return _bearBaseCube;
		}	
		set
		{
			_bearBaseCube = value;
		}
	}
	
	public int BearMaxLevel
	{
		get
		{
			return _bearMaxLevel;
		}
		set
		{
			// Setting the maximum also refills the current bear level to it.
			_bearMaxLevel = value;
			_bearLevel = value;
		}
	}
	
	public int SpiderMaxLive
	{
		get
		{
			return _spiderMaxLive;
		}
		set
		{
			_spiderMaxLive = value;
		}
	}
	
	public int SpiderLife
	{
		get
		{
			return _spiderLife;
		}		
		set
		{
			_spiderLife = value;
		}
	}
	public bool SpiderDestroyed
	{	
		get
		{
			return _spiderDestroyed;
		}
		set
		{
			// Changes are logged only for chain spiders.
			if(IsChainSpider() == true)
			{
				Debug.Log("Spider [" + this._xCo + "," + this._yCo + "] set value to " + value);
			}
			_spiderDestroyed = value;
		}
	}
	
	public void ResetSpiderDestroyFlag()
	{
		 // Goes through the property so the chain spider log still runs.
		 SpiderDestroyed	 = false;
	}
}
