/*
 * Each public method takes one hit on a special obstacle cell and advances that obstacle's state,
 * which is either a level counter field or the numeric _type code; stage changes are reported to
 * GameEngine through NotifyCubeTypeChanged. Large obstacles cover a 2x2 block: the three companion
 * cells pass the hit to the anchor cell at the lower coordinates, and only the anchor keeps the
 * level. When an obstacle is used up it calls NotifyCubeDestroyed before Destroy(gameObject) and
 * asks the engine to scatter pieces or bullets; cyclic obstacles instead wrap back to their first
 * stage and spawn something. Most handlers stop when CheckChainDestroy returns true, so that hit
 * changes no stage.
 */
using System.Collections;
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	public int EggBulletNum
	{
		get { return _eggBulletNum; }
		set { _eggBulletNum = value; }
	}

	/// <summary>
	/// The top, right and top-right companion cells forward the hit to the anchor at x-1 and/or
	/// y-1. The anchor counts balls upward and breaks once the count passes 10. A false
	/// normalMatchFlag counts the hit twice.
	/// </summary>
	public void DestroyMeBowling(bool normalMatchFlag)
	{
		if (IsBowlingTopCube())
		{
			GameEngine.GetInstance().GrowBowlingWithTarget(_xCo - 1, _yCo);
		}
		else if (IsBowlingRightCube())
		{
			GameEngine.GetInstance().GrowBowlingWithTarget(_xCo, _yCo - 1);
		}
		else if (IsBowlingTopRightCube())
		{
			GameEngine.GetInstance().GrowBowlingWithTarget(_xCo - 1, _yCo - 1);
		}
		else if (IsBowlingCube())
		{
			// The drop effect is placed at ball sprite index level-2, so going from level 5 to 6
			// plays at sprite 4.
			_bowlingLevel++;
			if (_bowlingLevel <= 10)
			{
				GameEngine.GetInstance().PlayBowlingBallDropEffect(_bowlingBallSprites[_bowlingLevel - 2].transform.position);
			}

			if (!normalMatchFlag)
			{
				// The second step of a double hit also reads index level-2, so a double hit from 5
				// reaches 7 and plays at sprites 4 and 5. The <= 10 checks stop the effects past
				// the tenth ball.
				_bowlingLevel++;
				if (_bowlingLevel <= 10)
				{
					GameEngine.GetInstance().PlayBowlingBallDropEffect(_bowlingBallSprites[_bowlingLevel - 2].transform.position);
				}
			}
			// Resetting the frame index and setting the shake flag and gap restart the shake state
			// on every hit, including the breaking hit.
			_bowlingFrameIndex = 0;
			_bowlingShakeFlag = true;
			_bowlingShakeGap = 2f;

			// Breaks on the eleventh ball or later. Unity's Destroy removes the object only at the
			// end of the frame, so _xCo and _yCo still name this cell when the three companion
			// cells at +1 are cleared afterwards.
			if (_bowlingLevel > 10)
			{
				GameEngine.GetInstance().PlayBowlingBreakEffect(_bowlingBallSprites[9].transform.position);
				GameEngine.GetInstance().BirthABowlingRandom(_xCo, _yCo, transform.position);
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
				Destroy(gameObject);
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo);
				GameEngine.GetInstance().DestroyCubeIm(_xCo, _yCo + 1);
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo + 1);
			}
		}
	}

	/// <summary>
	/// Uses the same 2x2 forwarding as the bowling cube and passes along the pan type from
	/// PanBaseCube. normalMatchFlag is not read, so every hit raises _panLevel by exactly one.
	/// </summary>
	public void DestroyMePan(bool normalMatchFlag)
	{
		if (IsPanTopCube())
		{
			GameEngine.GetInstance().GrowPanWithTarget(_xCo - 1, _yCo, PanBaseCube.GetPanOfCubeType());
		}
		else if (IsPanRightCube())
		{
			GameEngine.GetInstance().GrowPanWithTarget(_xCo, _yCo - 1, PanBaseCube.GetPanOfCubeType());
		}
		else if (IsPanTopRightCube())
		{
			GameEngine.GetInstance().GrowPanWithTarget(_xCo - 1, _yCo - 1, PanBaseCube.GetPanOfCubeType());
		}
		else if (IsPanCube())
		{
			_panLevel++;
			if (_panLevel <= 6)
			{
				// Index 7 - level walks the sprites downward: level 1 reads sprite 6 and level 6
				// reads sprite 1.
				GameEngine.GetInstance().PlayPanDropEffect(_panSprites[7 - _panLevel].transform.position, _panLevel - 1);
			}
			_panFrameIndex = 0;
			_panShakeFlag = true;
			_panShakeGap = 2f;

			// On the seventh hit sprite 0 is used for both the break and the last drop effect, and
			// 6 is passed as level-1.
			if (_panLevel > 6)
			{
				GameEngine.GetInstance().PlayPanBreakEffect(_panSprites[0].transform.position);
				GameEngine.GetInstance().PlayPanDropEffect(_panSprites[0].transform.position, _panLevel - 1);
				GameEngine.GetInstance().BirthAPanRandom(_xCo, _yCo, transform.position);
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
				Destroy(gameObject);
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo);
				GameEngine.GetInstance().DestroyCubeIm(_xCo, _yCo + 1);
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo + 1);
			}
		}
	}

	/// <summary>
	/// Counts down instead of up. _bearLevel decides removal, and _bearAttackCounter counts the
	/// hits until the bear strikes. A false normalMatchFlag takes two from each.
	/// </summary>
	public void DestroyMeBear(bool normalMatchFlag)
	{
		if (IsBearTopCube())
		{
			GameEngine.GetInstance().GrowBearWithTarget(_xCo - 1, _yCo);
		}
		else if (IsBearRightCube())
		{
			GameEngine.GetInstance().GrowBearWithTarget(_xCo, _yCo - 1);
		}
		else if (IsBearTopRightCube())
		{
			GameEngine.GetInstance().GrowBearWithTarget(_xCo - 1, _yCo - 1);
		}
		else if (IsBearCube())
		{
			_bearFrameIndex = 0;
			_bearShakeFlag = true;
			_bearShakeGap = 2f;
			GameEngine.GetInstance().PlayBearDropEffect(transform.position);
			_bearAttackCounter--;
			_bearLevel--;
			if (!normalMatchFlag)
			{
				_bearLevel--;
				_bearAttackCounter--;
			}
			// With normal hits the counter goes 3, 2, 1, 0, -1, so the bear attacks on every
			// fourth hit after a reset. A double hit from 0 reaches -2 and still triggers a single
			// attack.
			if (_bearAttackCounter < 0)
			{
				GameEngine.GetInstance().InvokeBearAttack(_xCo, _yCo);
				_bearAttackCounter = 3;
			}
			// The test is below zero, so a bear at level 0 survives one more normal hit.
			if (_bearLevel < 0)
			{
				GameEngine.GetInstance().BirthABearRandom(_xCo, _yCo, transform.position);
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
				Destroy(gameObject);
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo);
				GameEngine.GetInstance().DestroyCubeIm(_xCo, _yCo + 1);
				GameEngine.GetInstance().DestroyCubeIm(_xCo + 1, _yCo + 1);
			}
		}
	}

	/// <summary>
	/// Only the level rises on each hit. Once it passes 4 the coroutine is started by its name as a
	/// string, so renaming MakeEggyCo would stop it from being found.
	/// </summary>
	public void DestroyMeEggyPot()
	{
		if (!IsEggyPotCube())
		{
			return;
		}
		_eggyPotLevel++;
		if (_eggyPotLevel > 4)
		{
			StartCoroutine("MakeEggyCo");
		}
	}

	/// <summary>
	/// The loop runs for i = 4, 3 and 2: three steps 0.1 s apart that set the level to 3, 2 and
	/// then 1 and grow one egg each. A full pot therefore yields three eggs and ends at level 1.
	/// The 0.3 s power window matches the three steps.
	/// </summary>
	private IEnumerator MakeEggyCo()
	{
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);
		int i = 4;
		while (i > 1)
		{
			yield return new WaitForSeconds(0.1f);
			_eggyPotLevel = i - 1;
			GameEngine.GetInstance().GrowOneEggyRandom(_xCo, _yCo);
			i--;
		}
	}

	/// <summary>
	/// Toggles between 951 and 952. Only the step from 952 back to 951 fires a bullet, so a bullet
	/// comes on every second hit.
	/// </summary>
	public void DestroyMeCrossBow()
	{
		if (!IsCrossBowCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (_type == 951)
		{
			ChangeCubeType(952);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			StartFlowerRotate();
		}
		else if (_type == 952)
		{
			ChangeCubeType(951);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().BirthCrossBowBulletRandom(_xCo, _yCo, 1);
		}
	}

	/// <summary>
	/// Steps down 958, 957, 956, and a hit at 956 removes the cube. The _destroying check keeps a
	/// cube already being removed from stepping again. Every branch that acts sets the engine's
	/// IceHeartDestroyed flag.
	/// </summary>
	public void DestroyMeIceHeart()
	{
		if (!IsIceHeartCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (_destroying)
		{
			return;
		}
		if (_type == 958)
		{
			ChangeCubeType(957);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(transform.position);
			// Each downgrade sets LiveLives to 0 and HaveDestroyedByPower to true. The 957 branch
			// does the same.
			LiveLives = 0;
			HaveDestroyedByPower = true;
			GameEngine.GetInstance().IceHeartDestroyed = true;
		}
		else if (_type == 957)
		{
			ChangeCubeType(956);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(transform.position);
			LiveLives = 0;
			HaveDestroyedByPower = true;
			GameEngine.GetInstance().IceHeartDestroyed = true;
		}
		else if (_type == 956)
		{
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(transform.position);
			// The cube is removed at once and an ice heart bullet starts from its position. Any
			// other type only refreshes the banner targets.
			DestroyMeNoDelay();
			GameEngine.GetInstance().BirthAIceHeartBulletRandom(_xCo, _yCo, transform.position);
			GameEngine.GetInstance().IceHeartDestroyed = true;
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	/// <summary>
	/// The snow monster is never removed here. It cycles 963, 964, 965, and the third hit wraps it
	/// back to 963 and plays the monster's attack.
	/// </summary>
	public void DestroyMeSnowMonster()
	{
		if (!IsSnowMonsterCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (_type == 963)
		{
			ChangeCubeType(964);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlaySnowEffect(transform.position);
		}
		else if (_type == 964)
		{
			ChangeCubeType(965);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlaySnowEffect(transform.position);
		}
		else if (_type == 965)
		{
			ChangeCubeType(963);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlaySnowMonsterAttack();
			GameEngine.GetInstance().PlaySnowEffect(transform.position);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	/// <summary>
	/// HaveDestroyed makes this fire only once per cube. A negative direction, including the
	/// default -1, becomes a random 1 to 4, because Unity's integer Random.Range excludes its upper
	/// bound.
	/// </summary>
	public void DestroyMeCarriage(int direction = -1)
	{
		if (!IsCarriageCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (HaveDestroyed)
		{
			return;
		}
		HaveDestroyed = true;
		if (direction < 0)
		{
			direction = Random.Range(1, 5);
		}
		GameEngine.GetInstance().BirthCarriageBulletRandom(_xCo, _yCo, direction);
	}

	public void DestroyMeSpreadIceSource()
	{
	}

	/// <summary>
	/// Works like the eggy pot but triggers once the level passes 3, and also starts its coroutine
	/// by name.
	/// </summary>
	public void DestroyMeBallSpot()
	{
		if (!IsBallSpotCube())
		{
			return;
		}
		_ballSpotLevel++;
		if (_ballSpotLevel > 3)
		{
			StartCoroutine("MakeBallCo");
		}
	}

	/// <summary>
	/// Uses the same i = 4, 3, 2 loop: three balls 0.1 s apart, after which _ballSpotLevel ends at
	/// 1.
	/// </summary>
	private IEnumerator MakeBallCo()
	{
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);
		int i = 4;
		while (i > 1)
		{
			yield return new WaitForSeconds(0.1f);
			_ballSpotLevel = i - 1;
			GameEngine.GetInstance().GrowOneBallRandom(_xCo, _yCo);
			i--;
		}
	}

	/// <summary>
	/// Soap never changes stage. Every hit that passes the chain check spreads mud around the cell.
	/// </summary>
	public void DestroyMeSoap()
	{
		if (!IsSoapCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		GameEngine.GetInstance().BirthMudAround(_xCo, _yCo);
	}

	/// <summary>
	/// Cycles 934, 935, 936, 937, and the fourth hit wraps to 934 and spreads fire around the cell.
	/// </summary>
	public void DestroyMeFire()
	{
		if (!IsFireCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (_type == 934)
		{
			ChangeCubeType(935);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
		}
		else if (_type == 935)
		{
			ChangeCubeType(936);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
		}
		else if (_type == 936)
		{
			ChangeCubeType(937);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
		}
		else if (_type == 937)
		{
			ChangeCubeType(934);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().GrowFireAround(_xCo, _yCo);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	/// <summary>
	/// Steps 36, 37, 38. A hit at 38 turns the flower into a collectible that flies to the banner,
	/// and removes the cube.
	/// </summary>
	public void DestroyMeFlower()
	{
		if (!IsFlowerCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (_type == 36)
		{
			ChangeCubeType(37);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(transform.position);
		}
		else if (_type == 37)
		{
			ChangeCubeType(38);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(transform.position);
		}
		else if (_type == 38)
		{
			// The bullet is parented to the cube's grandparent, not the cube, so it stays alive
			// after Destroy(gameObject) below. It is offset 0.01 on z and drawn at sprite depth
			// 50.
			GameObject go = Object.Instantiate(GatherBulletPrefab) as GameObject;
			go.transform.parent = transform.parent.parent;
			go.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.01f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			GameEngine.GetInstance().FlyingGatherBulletNum++;
			GatherBullet scriptBullet;
			UISprite sBab = (go.transform.FindChild("s").GetComponent(typeof(UISprite)) as UISprite);
			sBab.spriteName = "cubeFlower3";
			sBab.depth = 50;
			// Gather slots are checked from 1 to 4, and the bullet targets the first slot whose
			// gather type is 38. If none match, the bullet is still created and counted but gets
			// no target or cube type.
			if (StageManager.GetInstance().GetGatherType(1) == 38)
			{
				scriptBullet = go.GetComponent(typeof(GatherBullet)) as GatherBullet;
				scriptBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				scriptBullet.cubeType = _type;
			}
			else if (StageManager.GetInstance().GetGatherType(2) == 38)
			{
				scriptBullet = go.GetComponent(typeof(GatherBullet)) as GatherBullet;
				scriptBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				scriptBullet.cubeType = _type;
			}
			else if (StageManager.GetInstance().GetGatherType(3) == 38)
			{
				scriptBullet = go.GetComponent(typeof(GatherBullet)) as GatherBullet;
				scriptBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				scriptBullet.cubeType = _type;
			}
			else if (StageManager.GetInstance().GetGatherType(4) == 38)
			{
				scriptBullet = go.GetComponent(typeof(GatherBullet)) as GatherBullet;
				scriptBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				scriptBullet.cubeType = _type;
			}
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			Destroy(gameObject);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	/// <summary>
	/// Cycles 87, 88, 89, jumping on each hit. The third hit wraps to 87 and grows honey on a
	/// random cell chosen by the engine.
	/// </summary>
	public void DestroyMeHoneyPot()
	{
		if (!IsHoneyPotCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (_type == 87)
		{
			ChangeCubeType(88);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
		}
		else if (_type == 88)
		{
			ChangeCubeType(89);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
		}
		else if (_type == 89)
		{
			ChangeCubeType(87);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
			GameEngine.GetInstance().GrowHoneyRandom(_xCo, _yCo);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	/// <summary>
	/// A four-stage cycle from 717 to 720. The wrap back to 717 births three candies of colour
	/// Random.Range(1, 7), which is 1 to 6. Other types fall through with no banner refresh.
	/// </summary>
	public void DestroyMeCandyBox()
	{
		if (!IsCandyBoxCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (_type == 717)
		{
			ChangeCubeType(718);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
		}
		else if (_type == 718)
		{
			ChangeCubeType(719);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
		}
		else if (_type == 719)
		{
			ChangeCubeType(720);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
		}
		else if (_type == 720)
		{
			ChangeCubeType(717);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
			GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, transform.position, 3, Random.Range(1, 7));
		}
	}

	public void DestroyMeCandyPot()
	{
		if (!IsCandyPotCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (IsCandyPotCubeLevel1() || IsCandyPotCubeLevel2() || IsCandyPotCubeLevel3())
		{
			// Adding one to the type code assumes each pot colour uses consecutive codes for
			// levels 1 to 4.
			ChangeCubeType(_type + 1);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
		}
		else if (IsCandyPotCubeLevel4())
		{
			// At level 4 the engine is notified first. Then every colour test that holds births
			// three candies of that colour and plays its break effect before the cube is removed.
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			if (IsCandyPotCube1())
			{
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, transform.position, 3, 1);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 1);
			}
			if (IsCandyPotCube2())
			{
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, transform.position, 3, 2);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 2);
			}
			if (IsCandyPotCube3())
			{
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, transform.position, 3, 3);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 3);
			}
			if (IsCandyPotCube4())
			{
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, transform.position, 3, 4);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 4);
			}
			if (IsCandyPotCube5())
			{
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, transform.position, 3, 5);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 5);
			}
			if (IsCandyPotCube6())
			{
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, transform.position, 3, 6);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(transform.position, 6);
			}
			Destroy(gameObject);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	/// <summary>
	/// Takes three hits. The first picks the candy type the bottle holds, the second only advances
	/// the level and redraws, and the third breaks it and fires a bullet.
	/// </summary>
	public void DestroyMeDriftingBottle(int cType = -1)
	{
		if (!IsDriftingBottleCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (_driftingBottleLevel == 1)
		{
			_driftingBottleLevel = 2;
			// A cType outside 1..CubeTypeCount, including the default -1, is replaced at random.
			// With CubeTypeCount 5, Range(1, 6) yields 1 to 5.
			if (cType <= 0 || cType > StageManager.GetInstance().CubeTypeCount)
			{
				cType = Random.Range(1, StageManager.GetInstance().CubeTypeCount + 1);
			}
			_driftingBottleType = cType;
			SetCubeType(_type, false);
			GameEngine.GetInstance().PlayDriftingBottleDowngradeEffect(transform.position, _driftingBottleType);
			MusicManager.GetInstance().PlaySE(56, POWER_TIPS_FRAME_COUNT, 4);
		}
		else if (_driftingBottleLevel == 2)
		{
			// SetCubeType runs both before and after the increment, so the cube is redrawn with
			// level 2 and then with level 3.
			SetCubeType(_type, false);
			_driftingBottleLevel++;
			SetCubeType(_type, false);
			GameEngine.GetInstance().PlayDriftingBottleDowngradeEffect(transform.position, _driftingBottleType);
			MusicManager.GetInstance().PlaySE(56, POWER_TIPS_FRAME_COUNT, 4);
		}
		else if (_driftingBottleLevel == 3)
		{
			// The bullet carries the stored _driftingBottleType, and the break plays sound 52 instead of the
			// stage sound 56.
			DestroyMeNoDelay();
			GameEngine.GetInstance().BirthDriftingBottleBulletRandom(_xCo, _yCo, transform.position, 1, _driftingBottleType);
			GameEngine.GetInstance().PlayDriftingBottleBreakEffect(transform.position);
			MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
		}
	}

	public void DestroyMeTwoLight()
	{
		if (!IsTwoLightCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		// Level 0 ignores hits. Level 1 moves to 2 and redraws, and level 2 removes the cube.
		if (CubeLightLevel == 0)
		{
			return;
		}
		if (CubeLightLevel == 1)
		{
			CubeLightLevel++;
			SetCubeType(_type, false);
		}
		else if (CubeLightLevel == 2)
		{
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			// A bullet is spawned, with break effect variant 1, only when the stage gathers
			// two-light cubes. Otherwise only the plain break effect plays.
			if (StageManager.GetInstance().IsGatherTwoLight())
			{
				GameEngine.GetInstance().BirthTwoLightBullet(_xCo, _yCo, transform.position, 1);
				GameEngine.GetInstance().PlayTwoLightBreakEffect(transform.position, 1);
			}
			else
			{
				GameEngine.GetInstance().PlayTwoLightBreakEffect(transform.position);
			}
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// cType is the colour of the matched piece. Colours 6, 1, 3, 5, 2 and 4 each light sections 1
	/// to 6 in that order, only once, and set the rotation to full speed. Other values change
	/// nothing but still refresh the banner.
	/// </summary>
	public void DestroyMeWindmill(int cType)
	{
		if (!IsWindmillCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (cType == 6 && !_windmillSec1Flag)
		{
			_windmillSec1Flag = true;
			_windmillSec1.alpha = 1;
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if (cType == 1 && !_windmillSec2Flag)
		{
			_windmillSec2Flag = true;
			_windmillSec2.alpha = 1;
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if (cType == 3 && !_windmillSec3Flag)
		{
			_windmillSec3Flag = true;
			_windmillSec3.alpha = 3;
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if (cType == 5 && !_windmillSec4Flag)
		{
			_windmillSec4Flag = true;
			_windmillSec4.alpha = 4;
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if (cType == 2 && !_windmillSec5Flag)
		{
			_windmillSec5Flag = true;
			_windmillSec5_1.alpha = 1;
			_windmillSec5_2.alpha = 1;
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		if (cType == 4 && !_windmillSec6Flag)
		{
			_windmillSec6Flag = true;
			_windmillSec6.alpha = 1;
			_windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
		}
		// When all six sections are lit, the cube is removed and six windmill pieces are born.
		if (_windmillSec1Flag && _windmillSec2Flag && _windmillSec3Flag &&
			_windmillSec4Flag && _windmillSec5Flag && _windmillSec6Flag)
		{
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			GameEngine.GetInstance().BirthAWindmillRandom(_xCo, _yCo, transform.position, 6);
			Destroy(gameObject);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	/// <summary>
	/// The hat is never removed or changed here. Each hit births a hat for the variant that matches
	/// its type, with 0 for the normal hat, and then refreshes the banner.
	/// </summary>
	public void DestroyMeHat()
	{
		if (!IsHatCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		if (IsHatCube1())
		{
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, transform.position, 1);
		}
		if (IsHatCube2())
		{
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, transform.position, 2);
		}
		if (IsHatCube3())
		{
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, transform.position, 3);
		}
		if (IsHatCube4())
		{
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, transform.position, 4);
		}
		if (IsHatCube5())
		{
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, transform.position, 5);
		}
		if (IsHatCube6())
		{
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, transform.position, 6);
		}
		if (IsHatCubeNormal())
		{
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, transform.position, 0);
		}
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}

	/// <summary>
	/// A pig that passes the chain check plays sound 21 and is removed at once.
	/// </summary>
	private void DestroyMePig()
	{
		if (!IsPigCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		MusicManager.GetInstance().PlaySE(21, POWER_TIPS_FRAME_COUNT, 2);
		DestroyMeNoDelay();
	}

	private void DestroyMeWhiteMine()
	{
		// The flag is set before the type test, so once this has run, any later call returns at
		// the first check, whatever the cube type.
		if (HaveDestroyedByPower)
		{
			return;
		}
		HaveDestroyedByPower = true;
		if (!IsWhiteMineCube())
		{
			return;
		}
		if (IsWhiteMineCube1())
		{
			ChangeCubeType(932);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
			GameEngine.GetInstance().PlayMudowngradeEffect(transform.position);
			MusicManager.GetInstance().PlaySE(21, POWER_TIPS_FRAME_COUNT, 2);
		}
		else if (IsWhiteMineCube2())
		{
			ChangeCubeType(933);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
			GameEngine.GetInstance().PlayMudowngradeEffect(transform.position);
			MusicManager.GetInstance().PlaySE(21, POWER_TIPS_FRAME_COUNT, 2);
		}
		else if (IsWhiteMineCube3())
		{
			// The third stage reports white jewels at this cell before wrapping back to 931.
			// Stages one and two only step to 932 and 933.
			Debug.Log("GameCube  white mine generate white jewels");
			GameEngine.GetInstance().NotifyWhiteJewelsAt(_xCo, _yCo);
			ChangeCubeType(931);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			SniffSelectJump();
			GameEngine.GetInstance().PlayMudowngradeEffect(transform.position);
			MusicManager.GetInstance().PlaySE(21, POWER_TIPS_FRAME_COUNT, 2);
		}
	}

	public void DestroyMePumpkin()
	{
		if (!IsPumpkinCube())
		{
			return;
		}
		if (CheckChainDestroy())
		{
			return;
		}
		// The cycle starts at the type code equal to BOWLING_SHAKE_FRAME_COUNT and runs through
		// 61, 62 and 63. The fourth hit wraps back and grows a pumpkin, and every stage plays
		// sound 20.
		if (_type == BOWLING_SHAKE_FRAME_COUNT)
		{
			ChangeCubeType(61);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlaySnowEffect(transform.position);
			MusicManager.GetInstance().PlaySE(20, POWER_TIPS_FRAME_COUNT, 3);
		}
		else if (_type == 61)
		{
			ChangeCubeType(62);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlaySnowEffect(transform.position);
			MusicManager.GetInstance().PlaySE(20, POWER_TIPS_FRAME_COUNT, 3);
		}
		else if (_type == 62)
		{
			ChangeCubeType(63);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlaySnowEffect(transform.position);
			MusicManager.GetInstance().PlaySE(20, POWER_TIPS_FRAME_COUNT, 3);
		}
		else if (_type == 63)
		{
			ChangeCubeType(BOWLING_SHAKE_FRAME_COUNT);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().GrowPumpkingRandom(_xCo, _yCo);
			MusicManager.GetInstance().PlaySE(20, POWER_TIPS_FRAME_COUNT, 3);
		}
		else
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}
}
