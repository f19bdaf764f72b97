/*
 * Applies one hit to a special board cube and decides whether it survives, changes stage or leaves
 * the board. Each public DestroyMe variant first checks the cube's kind, then calls
 * CheckChainDestroy, which lets an overlay on the cube (spread ice, a numbered chain, honey,
 * spider net, spider or cloud) absorb the hit. Only when no overlay absorbs it does the cube
 * advance its own numeric type or get removed. Stage changes go to the GameEngine singleton with
 * the grid position _xCo/_yCo, and removals usually end by asking GameEngine to launch a bullet
 * from the cube's position.
 */
using System;
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	/// <summary>
	/// Hits on an egg are counted down through EggBulletNum, and the egg reacts only when that
	/// count reaches zero or below. For example, with EggBulletNum at 2 the first call leaves 1 and
	/// returns, and the second leaves 0 and goes on. HaveDestroyed then stops a second reaction
	/// until a growth stage clears it again.
	/// </summary>
	public void DestroyMeEgg()
  	{
		bool _log_switch = false;
		
		if(_log_switch){
			Debug.Log("DestroyMeEgg  enter");
		}
		--EggBulletNum;
		if(EggBulletNum > 0)
		{
			return;
		}
		
		if(HaveDestroyed)
		{
			return;
		}
		// Set before the overlay check, so an egg whose hit is absorbed by an overlay keeps
		// HaveDestroyed true.
		HaveDestroyed = true;
		
		///check transform egg
		if(this.IsEggCube())
		{
			
			if(this.CheckChainDestroy())
			{
				return;
			}

			if(_log_switch){
				Debug.Log("DestroyMeEgg  1  type="+this._type);
			}
			
			///change egg
			if(_type == 32)
			{
				// The egg grows from type 32 to 33 and stays on the board. The match flags and
				// HaveDestroyed are cleared so the grown egg can be matched and hit again.
				_eggGrowFlag = true;
				
				if(_eggGrowFlag)
				{
					_eggGrowFlag = false;
					
					MatchRowFlag = false;
					MatchColumFlag = false;
					HaveDestroyed = false;
					
					// The new type 33 is passed to the engine explicitly because _type has not
					// been updated yet at this point.
					GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo,_yCo,33,this);
					SetSelectedType(0);
					_selected = false;
					SetCubeType(33,false);
					DisplayCubeStarsEffect();
					GameEngine.GetInstance().NotifyEggGrowedAt(_xCo,_yCo,this.gameObject,_lastCOX,_lastCOY);
					
					// This call passes whatever _type holds after SetCubeType has run.
					GameEngine.GetInstance().NotifyCubeNChained(_xCo,_yCo,_type,gameObject);
					
					MusicManager.GetInstance().PlaySE(21, 100, 2);
					
					// The effect is first parented to the cube so its local offset and scale place
					// it on the cube. It is then moved under the cube's parent. Unity keeps its
					// world position when the parent changes, and the effect no longer belongs to
					// the cube, so it is not destroyed along with the cube.
					GameObject stuff = (GameObject)Instantiate (rockDestroyEffectPrefab);
					stuff.transform.parent = this.transform;
					stuff.transform.localPosition = new Vector3 (0, 0, -30f);
					stuff.transform.localScale = new Vector3 (1, 1, 1);
					
					stuff.transform.parent = this.transform.parent;
				}
				
				
			}
			else if(_type == 33)
			{
				// This is the second growth step, from 33 to 34, with the same reset of flags and
				// HaveDestroyed as the first step.
				_eggGrowFlag = true;

				if(_eggGrowFlag)
				{
					_eggGrowFlag = false;

					MatchRowFlag = false;
					MatchColumFlag = false;
					HaveDestroyed = false;

					GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo,_yCo,34,this);
					
					SetSelectedType(0);
					_selected = false;
					
					SetCubeType(34,false);
					
					if(_log_switch){
						Debug.Log("DestroyMeEgg  change to egg 3");
					}
					
					
					DisplayCubeStarsEffect();
					GameEngine.GetInstance().NotifyEggGrowedAt(_xCo,_yCo,this.gameObject,_lastCOX,_lastCOY);

					GameEngine.GetInstance().NotifyCubeNChained(_xCo,_yCo,_type,gameObject);
					
					MusicManager.GetInstance().PlaySE(21, 100, 2);
					
					GameObject stuff = (GameObject)Instantiate (rockDestroyEffectPrefab);
					stuff.transform.parent = this.transform;
					stuff.transform.localPosition = new Vector3 (0, 0, -30f);
					stuff.transform.localScale = new Vector3 (1, 1, 1);
					
					stuff.transform.parent = this.transform.parent;
					
				}
			}
			else if(_type == 34)
			{
				///change collect
				SetCubeType(35,false);
				
				GameObject objGatherBullet = (GameObject)Instantiate(this.GatherBulletPrefab);
				// The bullet is parented to the cube's grandparent so it outlives the cube
				// destroyed below. Its z is offset 0.01 from the cube's position.
				objGatherBullet.transform.parent = this.transform.parent.parent;
				objGatherBullet.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z - 0.01f);
				objGatherBullet.transform.localScale = new Vector3(1,1,1);
				
				// Every gather bullet spawned here or for honey adds one to the engine's in-flight
				// count.
				GameEngine.GetInstance().FlyingGatherBulletNum++;
				
				GatherBullet gb;
				UISprite sprite = (objGatherBullet.transform.FindChild("s").GetComponent(typeof(UISprite))) as UISprite;
				sprite.spriteName = "cubeEgg4";
				sprite.depth = 50;
				// In either branch, slots 1 to 4 are tested in order, and the first slot whose
				// gather type is 35 becomes the bullet's target. If no slot matches, gb is never
				// assigned and the bullet keeps the target from its prefab.
				if(StageManager.GetInstance().IsGatherBird ())
				{
					if(StageManager.GetInstance().GetGatherType(1) == 35)
					{
						gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
						gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
						gb.cubeType = _type;
					} 
					else if(StageManager.GetInstance().GetGatherType(2) == 35)
					{
						gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
						gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
						gb.cubeType = _type;
					} 
					else if(StageManager.GetInstance().GetGatherType(3) == 35)
					{
						gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
						gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
						gb.cubeType = _type;
					} 
					else if(StageManager.GetInstance().GetGatherType(4) == 35)
					{
						gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
						gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
						gb.cubeType = _type;
					} 					
					
				}
				else 
				{
					if(StageManager.GetInstance().GetGatherType(1) == 35)
					{
						gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
						gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
						gb.cubeType = _type;
					} 
					else if(StageManager.GetInstance().GetGatherType(2) == 35)
					{
						gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
						gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
						gb.cubeType = _type;
					} 
					else if(StageManager.GetInstance().GetGatherType(3) == 35)
					{
						gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
						gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
						gb.cubeType = _type;
					} 
					else if(StageManager.GetInstance().GetGatherType(4) == 35)
					{
						gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
						gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
						gb.cubeType = _type;
					} 
				}
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo,_yCo,this.gameObject,_lastCOX,_lastCOY,false);
				
				// The bullet was parented outside this cube, so removing the cube leaves the
				// flying bullet in place.
				Destroy(this.gameObject);
			}
		}
		
		return;
	}
	
	/// <summary>
	/// Checks the overlays in a fixed priority order, and the first overlay found absorbs the hit.
	/// A true result means the caller must stop, because the cube itself was not hit. False means
	/// there is no overlay, and the caller applies the hit to the cube.
	/// </summary>
	bool CheckChainDestroy()
	{
		// Spread ice is removed in one hit, and the engine is told through NotifyCubeNMusked.
		if(IsMuskSpreadIce())
		{
			MusicManager.GetInstance().PlaySE(52, 100, 4);
			
			GameEngine.GetInstance().PlaySpreadIceBreakEffect(transform.position);
			
			DisableMuskSpreadIce();
			
			GameEngine.GetInstance().NotifyCubeNMusked(_xCo,_yCo,this);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChain5())
		{
			// Each numbered chain branch lowers the chain by exactly one level. A cube with a
			// level 3 chain therefore absorbs three hits (3 to 2, 2 to 1, 1 to removed), and only
			// the fourth hit reaches the cube.
			EnableChain4();
			
			GameObject stuff = (GameObject)Instantiate (chainDestroyPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);
			
			// The chain effect is reparented the same way as the egg effects, so it stays where it
			// is and is not removed with the cube.
			stuff.transform.parent = this.transform.parent;
			
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			
			// The match flags are cleared so the cube can take part in later matches while its
			// chain remains.
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChain4())
		{
			EnableChain3();
			
			GameObject stuff = (GameObject)Instantiate (chainDestroyPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);
			
			stuff.transform.parent = this.transform.parent;
			
			
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChain3())
		{
			EnableChain2();
			
			GameObject stuff = (GameObject)Instantiate (chainDestroyPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);
			
			stuff.transform.parent = this.transform.parent;
			
			MusicManager.GetInstance().PlaySE(16, 100, 2);

			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChain2())
		{
			EnableChain1();
			
			GameObject stuff = (GameObject)Instantiate (chainDestroyPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);
			
			stuff.transform.parent = this.transform.parent;
			
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChain1())
		{
			// Level 1 is the last chain level, so DisableChain removes the overlay entirely.
			// HaveDestroyed is set just as the honey and spider net branches set it.
			HaveDestroyed = true;
			DisableChain();
			
			GameObject stuff = (GameObject)Instantiate (chainDestroyPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);
			
			stuff.transform.parent = this.transform.parent;
			
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChainHoney())
		{
			HaveDestroyed = true;
			DisableChain();
			
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo,_yCo,_type,this.gameObject);
			
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			
			// Removing honey spawns a gather bullet under the cube's grandparent, like the egg's
			// final stage, but with a z offset of 0.1.
			GameObject objGatherBullet = (GameObject)Instantiate(this.GatherBulletPrefab);
			objGatherBullet.transform.parent = this.transform.parent.parent;
			objGatherBullet.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z - 0.1f);
			objGatherBullet.name = "HoneyBullet";
			objGatherBullet.transform.localScale = new Vector3(1,1,1);
			
			GameEngine.GetInstance().FlyingGatherBulletNum++;
			
			
			
			GatherBullet gb;
			UISprite sprite = (objGatherBullet.transform.FindChild("s").GetComponent(typeof(UISprite))) as UISprite;
			sprite.spriteName = "CubeHoneyGather";
			sprite.depth = 50;
			// The bullet targets the first of banner slots 1 to 4 whose gather type is 86. Its
			// cubeType is set to 86 rather than to the cube's own type.
			if(StageManager.GetInstance().GetGatherType(1) == 86 )
			{
				gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				gb.cubeType = 86;
			} 
			else if(StageManager.GetInstance().GetGatherType(2) == 86)
			{
				gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				gb.cubeType = 86;
			} 
			else if(StageManager.GetInstance().GetGatherType(3) == 86)
			{
				gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				gb.cubeType = 86;
			} 
			else if(StageManager.GetInstance().GetGatherType(4) == 86)
			{
				gb= objGatherBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				gb.cubeType = 86;
			} 
			
			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChainSpiderNet())
		{
			HaveDestroyed = true;
			DisableChain();
			
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo,_yCo,_type,this.gameObject);
			
			GameObject stuff = (GameObject)Instantiate (spiderNetDestroyPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);

			stuff.transform.parent = this.transform.parent;
			
			// A power object attached to the cube is moved under the engine's power panel, keeping
			// its local x and y and resetting z to 0. It then flies off, and the field is cleared
			// so the object is handled only once.
			if(_cubePowerObj != null)
			{
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x,_cubePowerObj.transform.localPosition.y,0);
				CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				cps.FlyToRandomFruit();
				_cubePowerObj= null;
			}
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChainSpider())
		{
			HaveDestroyed=true;
			
			// SpiderLife counts hits on the spider. For example, with SpiderMaxLive at 3, the
			// first two hits only set SpiderDestroyed, and the third removes the spider chain and
			// its SpiderChainF and SpiderChainB children. Every hit returns true, so the cube
			// underneath is never touched.
			SpiderLife++;
			if(SpiderLife>=SpiderMaxLive)
			{
				DisableChain();
				
				GameObject go;
				if(this.transform.FindChild("SpiderChainF")!=null)
				{
					go = this.transform.FindChild("SpiderChainF").gameObject;
					Destroy(go);
				}
				if(this.transform.FindChild("SpiderChainB")!=null)
				{
					go = this.transform.FindChild("SpiderChainB").gameObject;
					Destroy(go);
				}
				
				SetSelectedType(0);
				Selected = false;
				
				GameEngine.GetInstance().NotifyCubeNChained(_xCo,_yCo,_type,this.gameObject);
				
				GameObject stuff = (GameObject)Instantiate (spiderDestroyPrefab);
				stuff.transform.parent = this.transform;
				stuff.transform.localPosition = new Vector3 (0, 0, -30f);
				stuff.transform.localScale = new Vector3 (1, 1, 1);
				
				stuff.transform.parent = this.transform.parent;
				
				if(_cubePowerObj != null)
				{
					_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x,_cubePowerObj.transform.localPosition.y,0);
					CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
					cps.FlyToRandomFruit();
					_cubePowerObj= null;
				}
				
				MatchRowFlag = false;
				MatchColumFlag = false;				
			}
			else
			{
				SpiderDestroyed = true;
			}
			return true;
		}
		if(IsChainCloud1())
		{
			HaveDestroyed = true;
			DisableChain();
			
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo,_yCo,_type,this.gameObject);
			
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			
			// The cloud effect is not reparented, unlike the other effects. It therefore moves
			// with the cube and is destroyed with it.
			GameObject stuff = (GameObject)Instantiate (cloudDestroyPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChainCloud2())
		{
			// A cloud steps down one level per hit, from 3 to 2 to 1 and then away, in the same
			// pattern as numbered chains.
			EnableChainCloud1();
			
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			
			GameObject stuff = (GameObject)Instantiate (cloudDestroyPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		if(IsChainCloud3())
		{
			EnableChainCloud2();
			
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			
			GameObject stuff = (GameObject)Instantiate (cloudDestroyPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// An enemy cube takes three hits after any overlay is gone: type 26 becomes 25, 25 becomes 24,
	/// and 24 is removed and grows fire. Cubes of the enemy kind with any other type are left
	/// unchanged.
	/// </summary>
	public void DestroyMeEnemy()
  	{
		
		///check transform enemy
		if(IsEnemyCube())
		{
			if(CheckChainDestroy())
			{
				return;
			}
			
			if(_type == 26)
			{
				ChangeCubeType(25);
		
				// This call passes _type after ChangeCubeType has run, not a literal value.
				GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
				
				GameEngine.GetInstance().PlayEnemyDowngradeEffect(this.transform.position);
				
				return;
			}
			else if(_type == 25)
			{
				ChangeCubeType(24);
				
				GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
				
				GameEngine.GetInstance().PlayEnemyDowngradeEffect(this.transform.position);
				
				return;
			}
			else if(_type == 24)
			{
				GameEngine.GetInstance().PlayEnemyDowngradeEffect(this.transform.position);
				
				DestroyMeNoDelay();
				
				///fire
				GameEngine.GetInstance().GrowFireRandom(_lastCOX, _lastCOY,2);
				
				GameTopBannerView.GetInstance().UpdateTargetObj();
				
				return;
			}
		}
		
		return;
	}
	
	
	
	/// <summary>
	/// A piggy cube steps down through 749, 748 and 747 and is removed on the third hit, which
	/// spawns a piggy bullet. The number passed to the downgrade effect is 1 for the first step and
	/// 2 for the second.
	/// </summary>
	public void DestroyMePiggy()
  	{
		
		///check transform
		if(IsPiggyCube())
		{
			if(this.CheckChainDestroy())
			{
				return;
			}
			
			if(_type == 749)
			{
				ChangeCubeType(748);
		
				GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
				
				GameEngine.GetInstance().PlayPiggyDowngradeEffect(this.transform.position,1);
				
				SniffSelectJump();
				
				return;
			}
			else if(_type == 748)
			{
				ChangeCubeType(747);
				
				GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
				
				GameEngine.GetInstance().PlayPiggyDowngradeEffect(this.transform.position,2);
				
				SniffSelectJump();
				
				return;
			}
			else if(_type == 747)
			{
				DestroyMeNoDelay();
				
				GameEngine.GetInstance().BirthAPiggyBulletRandom(_xCo, _yCo, this.transform.position);
				
				return;
			}
		}
		
		return;
	}
	
	/// <summary>
	/// Eggy cubes count upward instead: 760 becomes 761, 761 becomes 762, and 762 is removed with
	/// an eggy bullet spawned at its grid position.
	/// </summary>
	public void DestroyMeEggy()
  	{
		///check transform
		if(this.IsEggyCube())
		{
			if(this.CheckChainDestroy())
			{
				return;
			}
			
			if(_type == 760)
			{
				this.ChangeCubeType(761);
		
				GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type,this);
				
				GameEngine.GetInstance().PlayEggyDowngradeEffect(this.transform.position);
				
				return;
			}
			else if(_type == 761)
			{
				ChangeCubeType(762);
				
				GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type,this);
				
				GameEngine.GetInstance().PlayEggyDowngradeEffect(this.transform.position);
				
				return;
			}
			else if(_type == 762)
			{
				DestroyMeNoDelay();
				
				GameEngine.GetInstance().BirthAEggyBulletRandom(_xCo, _yCo, this.transform.position);
				
				return;
			}
		}
		
		return;
	}
	
	/// <summary>
	/// This is a plain accessor over _liveLives. DestroyMeUFO resets it to 0 when the UFO first
	/// changes stage.
	/// </summary>
	public int LiveLives
	{
		get
		{
			return _liveLives;
		}
		
		set
		{
			_liveLives = value;
		}
	}
	
	public void DestroyMeUFO()
  	{
		///check transform
		if(IsUFOCube())
		{
			if(this.CheckChainDestroy())
			{
				return;
			}
			
			// This guard runs after the overlay check, so an overlay still absorbs a hit even
			// while _destroying is set.
			if(_destroying)
			{
				return;
			}
			
			// The first hit turns 750 into 751, sets lives to 0 and marks HaveDestroyedByPower.
			// The second hit removes the UFO and launches its bullet.
			if(_type == 750)
			{
				ChangeCubeType(751);
		
				GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type,this);
				
				LiveLives = 0;
				
				HaveDestroyedByPower=true;
				
				return;
			}
			else if(_type == 751)
			{
				DestroyMeNoDelay();
				
				GameEngine.GetInstance().BirthAUFOBulletRandom(_xCo, _yCo, this.transform.position);
				
				return;
			}
		}
	}
	
	public void DestroyMeBall()
  	{
		if(IsBallCube())
		{
			if(CheckChainDestroy())
			{
				return;
			}
			
			// Only type 745 reacts. Any other ball type does nothing once the overlay check has
			// returned false.
			if(_type == 745)
			{
				DestroyMeNoDelay();
				
				GameEngine.GetInstance().BirthBallBulletRandom(_xCo, _yCo, this.transform.position,1,(int)_type);
				
				return;
			}
		}
	}
	/// <summary>
	/// A negative direction, which is the default, picks a random one. Random.Range with integers
	/// excludes its upper bound, so the result is 1, 2, 3 or 4. The bullet starts from
	/// _lastCOX/_lastCOY, not from _xCo/_yCo.
	/// </summary>
	public void DestroyMeAx(int direction = -1)
  	{
		if(IsAXCube())
		{
			if(this.CheckChainDestroy())
			{
				return;
			}
			
			if(direction < 0)
			{
				direction = UnityEngine.Random.Range(1, 5);
			}
			DestroyMeNoDelay();
			
			GameEngine.GetInstance().BirthAxBulletRandom(this._lastCOX, this._lastCOY, (int)direction);
		}
	}

	/// <summary>
	/// This follows the same flow as DestroyMeAx, with a random direction from 1 to 4 when none is
	/// given, but it launches a sail boat bullet.
	/// </summary>
	public void DestroyMeSailBoat(int direction = -1)
  	{
		if(IsSailBoatCube())
		{
			if(this.CheckChainDestroy())
			{
				return;
			}
			
			if(direction < 0)
			{
				direction = UnityEngine.Random.Range(1, 5);
			}
			DestroyMeNoDelay();
			
			GameEngine.GetInstance().BirthSailBoatBulletRandom(this._lastCOX, this._lastCOY, (int)direction);
		}
	}
	
	public void DestroyMeDarts()
  	{
		///check transform
		if(this.IsDartsCube())
		{
			if(this.CheckChainDestroy())
			{
				return;
			}
			
			// The bullet and the timed power are started before the cube is removed, while its
			// coordinates are still read from this component.
			GameEngine.GetInstance().BirthDartsBulletRandom(this._lastCOX, this._lastCOY, 1);
			
			GameEngine.GetInstance().StartPowerLastForSeconds(POWER_TIPS_SHOW_ALPHA_MIN);
			
			DestroyMeNoDelay();
			
			return;
		}
	}
	
	public void DestroyMeBug()
  	{
		///check transform Bug
		if(IsBugCube())
		{
			if(CheckChainDestroy())
			{
				return;
			}
			
			// The bug uses the same reparented rock effect and sound as a growing egg. It then
			// runs its destroy effect and reports itself destroyed, with no type stages.
			GameObject stuff = (GameObject)Instantiate (rockDestroyEffectPrefab);
			stuff.transform.parent = this.transform;
			stuff.transform.localPosition = new Vector3 (0, 0, -30f);
			stuff.transform.localScale = new Vector3 (1, 1, 1);
			
			stuff.transform.parent = this.transform.parent;
			
			MusicManager.GetInstance().PlaySE(21, 100, 2);
			
			InvokeDestroyEffect(true);

			NotifyDestroyed(false);
			
			return;
		}
	}
	
	
}
