/*
 * Runs one board tile: it animates the tile, turns touches into engine calls, and removes the tile
 * when it is destroyed or gathered. CheckSniff drives the bounce, wobble and pulse animations
 * chosen by _sniff, and StopSniff ends them by restoring the saved transform. OnPress and
 * CheckDirection turn a press and its release into booster bullets, clicks or drags for
 * GameEngine. NotifyDestroyed and DiamondGather each spawn effects or bullets, report the tile to
 * GameEngine, hand any attached power object to the power panel, and then destroy the tile's
 * GameObject.
 */
using System;
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	public void PendingDiamondGather()
	{
		// Arms a deferred gather by raising the flag and restarting its frame count at 0.
		_pendingDiamondGather = true;
		_pendingDiamondFrameIndex = 0;
	}
	
	/// <summary>
	/// Moves the active animation forward by one step. Each mode keeps an amount that swings
	/// between two bounds, and direction and stage fields pick the branch. Most modes turn the
	/// amount into a vertical offset from _sniffOriPosition of tileHeight * (1 - amount). For
	/// example, with a tileHeight of 80, an amount of 0.88 lifts the tile by 9.6 and an amount of
	/// 1.08 lowers it by 6.4.
	/// </summary>
	private void CheckSniff()
	{
		// Returns here, so nothing in this method writes to the transform while the tile is
		// falling, moving or waiting to be destroyed.
		if (_pendingFall || _pendingDestroy || _moving) {
			return;
		}
		if (_sniff > 0) {
			switch (_sniff) {
			// Mode 8 scales the tile instead of moving it. The amount grows by 3 per second up to
			// 1.3, then shrinks back. At 1 the method sets unit scale and clears _sniff directly,
			// without calling StopSniff.
			case 8:
				if (sniffOutputIncreaseDirection) {
					switch (sniffOutputIncreaseScaleTimes) {
					case 1:
						// Multiplying by Time.deltaTime makes this a per-second rate, so the pulse
						// lasts the same time at any frame rate.
						sniffOutputIncreaseAmt += 3f * Time.deltaTime;
						if (sniffOutputIncreaseAmt >= 1.3f) {
							sniffOutputIncreaseDirection = false;
						}
						else {
						}
						break;
					case 2:
						break;
					case 3:
						break;
					}
				}
				else {
					switch (sniffOutputIncreaseScaleTimes) {
					case 1:
						sniffOutputIncreaseAmt -= 3f * Time.deltaTime;
						if (sniffOutputIncreaseAmt <= 1f) {
							_sniff = 0;
							transform.localScale = new Vector3(1f,1f,1f);
							return;
						}
						break;
					case 2:
						break;
					case 3:
						break;
					}
				}

				// Scales only x and y. In stages other than 1 the amount does not change, but it
				// is still applied every frame.
				transform.localScale = new Vector3(1f * sniffOutputIncreaseAmt, 1f*sniffOutputIncreaseAmt,1f);
				break;
			// Mode 7 ramps sniffDestroyScaleAmt up by 1.16 per second until it reaches 1.20. On
			// the way back down it clears _sniff once the amount falls to 1.10.
			case 7:
				if (sniffDestroyScaleDirection) {
					switch (sniffDestroyScaleTimes) {
					case 1:
						sniffDestroyScaleAmt += 1.16f * Time.deltaTime;
						if (sniffDestroyScaleAmt >= 1.20f) {
							sniffDestroyScaleDirection = false;
						} else {
						}
						break;
					case 2:
						break;
					case 3:
						break;
					}
				}
				else {
					switch (sniffDestroyScaleTimes) {
					case 1:
						sniffDestroyScaleAmt -= 1.16f * Time.deltaTime;
						if (sniffDestroyScaleAmt <= 1.10f) {
							_sniff = 0;
							return;
						}
						break;
					case 2:
						break;
					case 3:
						break;
					}
				}

				float hAddition2 = GameEngine.GetInstance().tileHeight * (1 - sniffDestroyScaleAmt);
				transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y+hAddition2, _sniffOriPosition.z);
				break;
			// Mode 1 runs in stages. In stage 1 the amount rises to 1.08 and falls back to 1,
			// which ends the mode and leaves the stage at 2 with the direction reset to rising. In
			// stage 2 the amount rises to SPLIT_SCALE_STEP and stops at stage 3.
			case 1:
				if(sniffFallJumpDirection) {
					switch (sniffFallJumpScaleTimes) {
					case 1:
						sniffFallJumpWScaleAmt += 3f * Time.deltaTime;
						if (sniffFallJumpWScaleAmt >= 1.08f) {
							sniffFallJumpDirection = false;
						} else {
						}
						break;
					case 2:
						sniffFallJumpWScaleAmt += 3f * Time.deltaTime;
						if (sniffFallJumpWScaleAmt >= SPLIT_SCALE_STEP) {
							sniffFallJumpDirection = false;
							sniffFallJumpScaleTimes = 3;
							// Returns right after StopSniff, so the position write at the end of
							// this case never overwrites the restored original position.
							StopSniff();
							return;
						}
						break;
					case 3:
						break;
					}
				}
				else {
					switch (sniffFallJumpScaleTimes) {
					case 1:
						sniffFallJumpWScaleAmt -= 3f * Time.deltaTime;
						if (sniffFallJumpWScaleAmt <= 1f) {
							sniffFallJumpScaleTimes = 2;
							sniffFallJumpDirection = true;
							StopSniff();
							return;
						}
						break;
					case 2:
						sniffFallJumpWScaleAmt -= 3f * Time.deltaTime;
						if (sniffFallJumpWScaleAmt <= 1f) {
							sniffFallJumpScaleTimes = 3;
							sniffFallJumpDirection = true;
							StopSniff();
							return;
						}
						break;
					case 3:
						break;
					}
				}

				float hAddition = GameEngine.GetInstance().tileHeight * (1 - sniffFallJumpWScaleAmt);
				transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y+hAddition, _sniffOriPosition.z);
				break;
			// Mode 2 moves the amount at 1 per second. It first falls to 0.88, lifting the tile,
			// then rises to 1.06. It then falls again to 0.99 in stage 2 and stops there.
			case 2:
				if(sniffSelectJumpDirection) {
					switch (sniffSelectJumpScaleTimes) {
					case 1:
						sniffSelectJumpWScaleAmt -= 1f * Time.deltaTime;
						if (sniffSelectJumpWScaleAmt <= 0.88f) {
							sniffSelectJumpDirection = false;
						} else {
						}
						break;
					case 2:
						sniffSelectJumpWScaleAmt -= 1f * Time.deltaTime;
						if (sniffSelectJumpWScaleAmt <= 0.99f) {
							sniffSelectJumpDirection = false;
							StopSniff();
							return;
						}
						break;
					case 3:
						break;
					}
				}
				else {
					switch (sniffSelectJumpScaleTimes) {
					case 1:
						sniffSelectJumpWScaleAmt += 1f * Time.deltaTime;
						if (sniffSelectJumpWScaleAmt >= 1.06f) {
							sniffSelectJumpScaleTimes = 2;
							sniffSelectJumpDirection = true;
						} else {
						}
						break;
					case 2:
						sniffSelectJumpWScaleAmt += 1f * Time.deltaTime;
						if (sniffSelectJumpWScaleAmt >= 1.00f) {
							sniffSelectJumpScaleTimes = 3;
							sniffSelectJumpDirection = true;
							StopSniff();
							return;
						}
						break;
					case 3:
						break;
					}
				}

				float hAddition3 = GameEngine.GetInstance().tileHeight * (1 - sniffSelectJumpWScaleAmt);
				transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y+hAddition3, _sniffOriPosition.z);
				break;
			// Mode 3 steps by sniffStageJumpScaleStep on each frame rather than each second. The
			// amount dips to 0.84, rises to 1.09, dips to 0.95 and ends when it comes back to
			// 1.00.
			case 3:
				if(sniffStageJumpDirection) {
					switch (sniffStageJumpScaleTimes) {
					case 1:
						sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
						if (sniffStageJumpWScaleAmt <= 0.84f) {
							sniffStageJumpDirection = false;
						} else {
						}
						break;
					case 2:
						sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
						if (sniffStageJumpWScaleAmt <= 0.95f) {
							sniffStageJumpDirection = false;
						} else {
						}

						break;
					case 3:
						break;
					}
				} else {
					switch (sniffStageJumpScaleTimes) {
					case 1:
						sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
						if (sniffStageJumpWScaleAmt >= 1.09f) {
							sniffStageJumpScaleTimes = 2;
							sniffStageJumpDirection = true;
						} else {
						}
						break;
					case 2:
						sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
						if (sniffStageJumpWScaleAmt >= 1.00f) {
							sniffStageJumpScaleTimes = 3;
							sniffStageJumpDirection = true;
							StopSniff();
							return;
						}
						break;
					case 3:
						break;
					}
				}

				// scaleOriAmt is halfway between the current amount and 1. For example, an amount
				// of 0.84 gives 0.92.
				float scaleOriAmt = sniffStageJumpWScaleAmt - (sniffStageJumpWScaleAmt-1)/2;
				float hAddition1 = GameEngine.GetInstance().tileHeight * (1 - sniffStageJumpWScaleAmt);
				transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y+hAddition1, _sniffOriPosition.z);
				break;
			// Mode 4 moves the amount by a fixed 0.04 per frame, except for the second rise, which
			// uses 3 per second. It swings 1.14, then 0.93, then 1.04, and stops at 1. The tile
			// also turns 2 degrees a frame around z, with the sign set by sniffDragSwipMagicFlag
			// and reversed on each falling half.
			case 4:
				if (sniffDragSwipeDirection) {
					switch (sniffDragSwipeScaleTimes) {
					case 1:
						sniffDragSwipeWScaleAmt += 0.04f;
						if (sniffDragSwipeWScaleAmt >= 1.14f) {
							sniffDragSwipeDirection = false;
						} else {
						}
						break;
					case 2:
						sniffDragSwipeWScaleAmt += 3f * Time.deltaTime;
						if (sniffDragSwipeWScaleAmt >= 1.04f) {
							sniffDragSwipeDirection = false;
						} else {
						}
						break;
					case 3:
						break;
					}
					// Every frame spent rising adds rotation here, and this method never undoes
					// it. Only StopSniff brings back the saved rotation, and only when
					// _backupedPos is set.
					transform.Rotate(new Vector3(0, 0, 1), sniffDragSwipMagicFlag?2.0f:-2.0f);
				}
				else {
					switch (sniffDragSwipeScaleTimes) {
					case 1:
						sniffDragSwipeWScaleAmt-= 0.04f;
						if (sniffDragSwipeWScaleAmt <= 0.93f) {
							sniffDragSwipeScaleTimes = 2;
							sniffDragSwipeDirection = true;
						} else {
						}
						break;
					case 2:
						sniffDragSwipeWScaleAmt-= 0.04f;
						if (sniffDragSwipeWScaleAmt <= 1f) {
							sniffDragSwipeScaleTimes = 3;
							sniffDragSwipeDirection = true;
							StopSniff();
							return;
						}
						break;
					case 3:
						break;
					}
					transform.Rotate(new Vector3(0, 0, 1), sniffDragSwipMagicFlag?-2.0f:2.0f);
				}

				float hAddition4 = GameEngine.GetInstance().tileHeight * (1 - sniffDragSwipeWScaleAmt);
				transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y+hAddition4, _sniffOriPosition.z);
				break;
			case 5:
				break;
			// Mode 6 wobbles the tile by adding _sniffHorAmt straight to the z component of the
			// saved quaternion. The offset steps by POWER_TIPS_SHOW_ALPHA_MIN on each frame and
			// turns around once it passes _sniffHorAmtMax or -_sniffHorAmtMax.
			case 6:
				if (_sniffFlag) {
					_sniffHorAmt += POWER_TIPS_SHOW_ALPHA_MIN;
					if(_sniffHorAmt > _sniffHorAmtMax)
					{
						_sniffFlag = !_sniffFlag;
					}
				} else {
					_sniffHorAmt -= POWER_TIPS_SHOW_ALPHA_MIN;
					if(_sniffHorAmt < -_sniffHorAmtMax)
					{
						_sniffFlag = !_sniffFlag;
					}
				}

				transform.transform.localRotation = new Quaternion(_sniffOriRotate.x, _sniffOriRotate.y, _sniffOriRotate.z+_sniffHorAmt, _sniffOriRotate.w);
				// Random.Range with int arguments leaves out the upper bound, so it returns 0 to
				// 3. This gives a one in four chance, on each frame the offset is within 0.05 of
				// rest, that the wobble stops close to the upright pose.
				if(_sniffHorAmt < 0.05f && _sniffHorAmt > -0.05f && UnityEngine.Random.Range(0,4) == 1)
				{
					StopSniff();
				}
				break;
			}
		
		} else {
		}
	}

	/// <summary>
	/// Ends the running animation. Mode 8 only resets the scale and clears _sniff. Every other
	/// mode clears _sniff, and restores the saved transform only when
	/// _backupedPos is set.
	/// </summary>
	public void StopSniff()
	{
		if(_sniff > 0)
		{
			if(_sniff == 8) {
				transform.localScale = new Vector3(1f,1f,1f);
				_sniff = 0;
				return;
			}

			if(_backupedPos)
			{
				transform.localPosition = _sniffOriPosition;
				// The saved scale is overwritten two lines below, so a restored tile always ends
				// up at unit scale.
				transform.localScale = _sniffOriScale;
				transform.localRotation = _sniffOriRotate;
				transform.localScale = new Vector3(1f,1f,1f);
			}
			_sniff = 0;
		}
	}

	/// <summary>
	/// Returns 0 when there is no touch. Otherwise it measures from the position saved at press
	/// time to the current first touch, using CheckDirection's codes.
	/// </summary>
	public int GetDragDirection()
	{
		int direction = 0;
		if (Input.touchCount > 0) {
			direction = CheckDirection(_touchStartPosition, (Vector3)Input.GetTouch(0).position);
		}
		return direction;
	}

	/// <summary>
	/// Writes the tile's moving and pending-destroy state to the log, along with each GameEngine
	/// busy condition that is currently true.
	/// </summary>
	void TestFlags()
	{
		Debug.Log(" TestFlags [" + _xCo + "," + _yCo + "] Enter==================this._moving=" + this._moving);
		Debug.Log (" TestFlags  pendingdestroy"+ _pendingDestroy);
		if(GameEngine.GetInstance().HavePropsFlying())
		{
			Debug.Log (" TestFlags  HavePropsFlying");
		}
		if(GameEngine.GetInstance().HaveDestroyingCubes())
		{
			// Calls the engine's own check whenever destroying cubes are reported, before that
			// fact is logged.
			GameEngine.GetInstance().TestHaveDestroyingCubes();
			Debug.Log (" TestFlags  HaveDestroyingCubes");
		}
		if(GameEngine.GetInstance().HavePowerFlying() && !GameEngine.GetInstance().Splashing)
		{
			Debug.Log (" TestFlags  Splashing");
		}

		if(GameEngine.GetInstance().HavePowerFlying()) {
			Debug.Log (" TestFlags  HavePowerFlying");
		}
		if(GameEngine.GetInstance().HaveEggFlying()) {
			Debug.Log (" TestFlags  HaveEggFlying");
		}
		if(GameEngine.GetInstance().PowerAnimingFlag) {
			Debug.Log (" TestFlags  PowerAnimingFlag");
		}
		if(GameEngine.GetInstance().HaveBeansFlying()) {
			Debug.Log (" TestFlags  HaveBeansFlying");
		}
		if(GameEngine.GetInstance().SplashingCubes) {
			Debug.Log (" TestFlags  SplashingCubes");
		}
		if(GameEngine.GetInstance().IsGamePause()) {
			Debug.Log (" TestFlags  IsGamePause");
		}
		if(GameEngine.GetInstance().DestroyingCubes) {
			Debug.Log (" TestFlags  DestroyingCubes");
		}
		if(GameEngine.GetInstance().HaveMuskMoving()) {
			Debug.Log (" TestFlags  HaveMuskMoving");
		}
		if(GameEngine.GetInstance().IsViewWindowMoving()) {
			Debug.Log (" TestFlags  IsViewWindowMoving");
		}
		Debug.Log (" TestFlags  Leave==================");
	}

	/// <summary>
	/// NGUI calls this with true when the touch goes down and false when it is released. Each guard
	/// returns without changing _press, so a blocked press also drops its release.
	/// </summary>
	private void OnPress(bool press)
	{
		if (GameEngine.GetInstance().DestroyingCubes) {
			GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   DestroyingCubes");
			return;
		}

		if (GameEngine.GetInstance().HaveMuskMoving())
		{
			return;
		}

		if (GameEngine.GetInstance().IsViewWindowMoving())
		{
			return;
		}

		if (StageManager.GetInstance().CheckVictory()) {
			return;
		}

		if (this._moving) {
			GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   this._moving");
			return;
		}

		if (_covered) {
			GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   _covered");
			return;
		}

		// Any press that gets past the board-state guards removes the hint marker, even one that a
		// booster or a blocked tile kind then consumes.
		if (hintDot != null)
		{
			UnityEngine.Object.Destroy(hintDot);
			hintDot = null; 
		}

		// Each booster branch acts only on release, and it returns on press as well, so a booster
		// touch never reaches the drag logic below. Boosters are refused when IsNonBoosterCanUse
		// is true.
		if (GameBottomBannerView.GetInstance().ChuiPressed && !IsNonBoosterCanUse()) {
			if (!press) {
				GameObject swapPrefabGameObject = (GameObject)UnityEngine.Object.Instantiate (GameBottomBannerView.GetInstance ().chuiPropBulletPrefab);
				swapPrefabGameObject.transform.parent = this.transform;
				swapPrefabGameObject.transform.localScale = new Vector3 (90f, 90f, 1.0f);
				// The ChuiPressed bullet is a child of this tile, at a fixed local offset from it,
				// and is given this tile as its target.
				swapPrefabGameObject.transform.localPosition = new Vector3 (-60f, -40f, -2f);
				ChuiPropBulletScript bulletScript = (ChuiPropBulletScript)swapPrefabGameObject.GetComponent (typeof(ChuiPropBulletScript));
				bulletScript.SetTargetCube (this);

				GameBottomBannerView.GetInstance ().NotifyPropUsed (1);
			}
			return;
		} else if (GameBottomBannerView.GetInstance().ZuanPressed && !IsNonBoosterCanUse()) {
			if (!press) {
				GameObject swapPrefabGameObject = (GameObject)UnityEngine.Object.Instantiate(GameBottomBannerView.GetInstance().zuanPropBulletPrefab);
				swapPrefabGameObject.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
				swapPrefabGameObject.transform.localScale = new Vector3 (100f, 100f, 1.0f);
				// The ZuanPressed bullet lives on the power panel, at x 0 and at this tile's local
				// y and z. It is not given a target tile.
				swapPrefabGameObject.transform.localPosition = new Vector3 (0f,this.transform.localPosition.y,this.transform.localPosition.z);
				GameBottomBannerView.GetInstance ().NotifyPropUsed (2);
			}
			return;
		} else if (GameBottomBannerView.GetInstance().BombPressed && !IsNonBoosterCanUse()) {
			if (!press) {
				GameObject swapPrefabGameObject = (GameObject)UnityEngine.Object.Instantiate (GameBottomBannerView.GetInstance ().bombPropBulletPrefab);
				swapPrefabGameObject.transform.parent = GameBottomBannerView.GetInstance ().gameObject.transform.parent;
				swapPrefabGameObject.transform.localScale = new Vector3 (100f, 100f, 1.0f);
				// The bomb bullet starts at the third prop button's world position, 0.1 closer to
				// the camera, and flies to this tile.
				swapPrefabGameObject.transform.position = new Vector3 (GameBottomBannerView.GetInstance ().prop3Script.transform.position.x, GameBottomBannerView.GetInstance ().prop3Script.transform.position.y, GameBottomBannerView.GetInstance ().prop3Script.transform.position.z - 0.1f);
				BombPropBulletScript bulletScript = (BombPropBulletScript)swapPrefabGameObject.GetComponent (typeof(BombPropBulletScript));
				bulletScript.SetTargetCube (this);
				GameBottomBannerView.GetInstance ().NotifyPropUsed (3);
			}
			return;
		}

		if (IsChained())
		{
			GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   IsChained");
			return;
		}

		if (IsMusked())
		{
			GameEngine.GetInstance().PrintDebugMessage("[" + _xCo + "," + _yCo + "] OnPress   IsChained");
			return;
		}

		if (IsBlackHole())
		{
			return;
		}
		
		if (IsPigCube())
		{
			return;
		}

		if (IsCaseCube())
		{
			return;
		}

		if (IsWhiteMineCube1() || IsWhiteMineCube2()|| IsWhiteMineCube3()) {
			return;
		}

		if(GameEngine.GetInstance().WhiteJewelsFlying)
		{
			return;
		}
		// _press is set before the click notification. If GameEngine reports that it used the
		// click, the rest of the touch handling is skipped.
		this._press = true;
		if (GameEngine.GetInstance().NotifyClickCube(_xCo, _yCo, this.gameObject)) {
			return;
		}

		if (press) {
				this._press = true;
				// Reading touch 0 here requires at least one active touch. The start point saved
				// here is what both the release and GetDragDirection measure from.
				this._touchStartPosition = (Vector3)Input.GetTouch(0).position;
				GameEngine.GetInstance().NotifyCubePress(this._xCo, this._yCo, this, this._touchStartPosition);
		}else{
			if (this._press)
			{
				// Measures the swipe from the saved start point to where touch 0 is released.
				int direction = CheckDirection(this._touchStartPosition, (Vector3)Input.GetTouch(0).position);

				// A tile waiting to be destroyed skips the release and drag notifications, but a
				// short tap is still reported as a click below.
				if (!_pendingDestroy) {
					GameEngine.GetInstance().NotifyCubeRelease(this._xCo, this._yCo);
					GameEngine.GetInstance().NotifyCubeDragged(this._xCo, this._yCo, direction, this.gameObject);
				}

				// Direction 0 means the touch moved less than 16 pixels, so the release counts as
				// a tap.
				if (direction <= 0) {
					GameEngine.GetInstance().NotifyClickCube(_xCo, _yCo, this.gameObject);
				}
			}
			this._press = false;
		}
	}

	/// <summary>
	/// Maps a screen movement to a direction code: 0 for less than 16 pixels, 4 right, 3 left, 1
	/// up, 2 down. Unity touch y grows upward. For example, moving from (100,100) to (130,110)
	/// gives (30,10), a length of about 31.6 with x the larger part, so the result is 4. A move of
	/// (5,8) is only about 9.4 long, so it gives 0.
	/// </summary>
	private int CheckDirection(Vector3 start, Vector3 end)
	{
		Vector3 v1 = (Vector3)(end - start);

		if (v1.magnitude < 16f) {
			return 0;
		}

		// When x and y are the same size, this test fails and the vertical branch is taken.
		if (Mathf.Abs (v1.x) > Mathf.Abs (v1.y)) {
			if (v1.x > 0) {
				return 4;
			} else {
				return 3;
			}
		} else {
			if (v1.y > 0) {
				return 1;
			} else {
				return 2;
			}
		}
	}
	
	private void DestroyByChui()
	{

	}

	/// <summary>
	/// Removes the tile and reports it to GameEngine. When needCheckOverlap is set and another tile
	/// has already raised the per-frame flag, it does nothing and returns false. Otherwise it
	/// raises that flag and returns true.
	/// </summary>
	private bool NotifyDestroyed(bool needCheckOverlap = false)
	{
		// The type is copied once, so every check below uses the value it had on entry.
		int type = this._type;

		if (needCheckOverlap && GameEngine.GetInstance().DestroyCubeCurrentFrameFlag) {
			return false;
		}
		GameEngine.GetInstance().DestroyCubeCurrentFrameFlag = true;
		GameView.GetInstance().AddScore(_fruitScore);

		// Type 3 spawns a coin light beside the tile and a coin bullet on the top banner. Every
		// other type goes through InvokeDestroyEffect.
		if (type == 3) {
			GameObject swapPrefabGameObject = (GameObject)UnityEngine.Object.Instantiate(this.coinsLightPrefab);
			swapPrefabGameObject.transform.parent = this.transform.parent;
			swapPrefabGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			swapPrefabGameObject.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z - 10f);

			swapPrefabGameObject = (GameObject)UnityEngine.Object.Instantiate(this.coinsBulletPrefab);
			swapPrefabGameObject.transform.parent = GameTopBannerView.GetInstance().transform;
			swapPrefabGameObject.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			swapPrefabGameObject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		} else {

			InvokeDestroyEffect(false);
		}

		// Each listed type, and any tile destroyed by power, reports with false as the last
		// argument or through its own notification. Only an ordinary tile reaches the final
		// NotifyCubeDestroyed with true.
		if (type == 24 || this.HaveDestroyedByPower || type == 747 || type == 745 || type == 27 || type == 65 || type == 949 || type == 950 || type == 960) {
			if(type == 27) {
				GameEngine.GetInstance().BugDestroyed = true;
				GameEngine.GetInstance().NotifyBugDestroyed(_xCo, _yCo, this.gameObject,_lastCOX, _lastCOY);
			}else if(type == 65) {
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, this.gameObject ,_lastCOX, _lastCOY);
			}else if(type == 24) {
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, this.gameObject ,_lastCOX, _lastCOY);
			}else if(type == 949 || type == 950 || type == 960) {
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, this.gameObject ,_lastCOX, _lastCOY);
			}else if (type == 747) {
				GameEngine.GetInstance().NotifyEnemyDestroyed (_xCo, _yCo, this.gameObject,_lastCOX, _lastCOY);
			} else if (type == 745) {
				GameEngine.GetInstance().NotifyBallDestroyed (_xCo, _yCo, this.gameObject,_lastCOX, _lastCOY);
			} else if (this.Selected || this.HaveDestroyedByPower) {
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject,_lastCOX, _lastCOY, false);
			} else {
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject,_lastCOX, _lastCOY, false);
			}
		} else if(HaveDestroyedByPower) {
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject,_lastCOX, _lastCOY, false);
		}else{

			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject,_lastCOX, _lastCOY, true);
		}

		if(_cubePowerObj != null) {
			// The power object is moved onto the power panel before the tile is destroyed, so it
			// outlives the tile and can fly off on its own. Setting z to 0 puts it on the panel's
			// plane.
			_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0.0f);
			CubePowerScript powerScript = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
			powerScript.FlyToRandomFruit();
		}else{
		}

		// Unity destroys the object at the end of the frame, so reading this.transform below still
		// works.
		UnityEngine.Object.Destroy(this.gameObject);

		// Sends a trapped bullet from the tile's position toward a target that GameEngine picks
		// for this type, if it returns one.
		GameObject t = GameEngine.GetInstance().GetRandomTrappedTarget(type);
		if(t != null) {
			GameObject swapPrefabGameObject = (GameObject)UnityEngine.Object.Instantiate(this.fruitTrappedBulletPrefab);
			swapPrefabGameObject.transform.parent = this.transform.parent;
			swapPrefabGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			swapPrefabGameObject.transform.localPosition = this.transform.localPosition;
			FruitTrappedBulletScript bulletScript = (FruitTrappedBulletScript)swapPrefabGameObject.GetComponent (typeof(FruitTrappedBulletScript));
			bulletScript.FlyToFruit(t);
		}
		return true;
	}

	/// <summary>
	/// Only type 64 is gathered. Any other type logs a message and returns without changing
	/// anything.
	/// </summary>
	public void DiamondGather()
	{
		if(this._type != 64) {
			Debug.Log ("GameCube  DiamondGather   type is not 100: type=" + this._type);
			return;
		}

		// Counts the diamond off the board and counts a new gather bullet in flight before the
		// bullet has a target.
		GameEngine.GetInstance ().CurrentDiamondNum--;

		GameObject swapPrefabGameObject = (GameObject)Instantiate(GatherBulletPrefab);
		swapPrefabGameObject.transform.parent = this.transform.parent.parent;
		swapPrefabGameObject.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		swapPrefabGameObject.transform.localScale = new Vector3(1f, 1f, 1f);

		GameEngine.GetInstance ().FlyingGatherBulletNum ++;

		GatherBullet bulletScript;
		UISprite s = (UISprite)swapPrefabGameObject.transform.FindChild ("s").GetComponent (typeof(UISprite));
		s.spriteName = "CubeDiamondGather";
		s.depth = 50;

		// The bullet goes to the first goal slot, from 1 to 4, whose gather type matches this
		// tile. If no slot matches, the bullet gets no target or type here.
		if (StageManager.GetInstance ().GetGatherType (1) == this._type) {
			bulletScript = (GatherBullet)swapPrefabGameObject.GetComponent (typeof(GatherBullet));
			bulletScript.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit1.transform;
			bulletScript.cubeType = this._type;
		} else if (StageManager.GetInstance ().GetGatherType (2) == (this._type)) {
			bulletScript = (GatherBullet)swapPrefabGameObject.GetComponent (typeof(GatherBullet));
			bulletScript.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit2.transform;
			bulletScript.cubeType = this._type;
		} else if (StageManager.GetInstance ().GetGatherType (3) == (this._type)) {
			bulletScript = (GatherBullet)swapPrefabGameObject.GetComponent (typeof(GatherBullet));
			bulletScript.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit3.transform;
			bulletScript.cubeType = this._type;
		} else if (StageManager.GetInstance ().GetGatherType (4) == (this._type)) {
			bulletScript = (GatherBullet)swapPrefabGameObject.GetComponent (typeof(GatherBullet));
			bulletScript.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit4.transform;
			bulletScript.cubeType = this._type;
		}

		// Gathering reports the tile with false as the last argument, as a destroy by power does.
		GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY, false);

		if(_cubePowerObj != null) {
			_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0.0f);
			CubePowerScript powerScript = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
			powerScript.FlyToRandomFruit();
		}else{
		}

		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// Always returns false. With destroying set, it shows the lighting effect and plays a sound.
	/// Otherwise bug and mushroom tiles get no effect, and every other tile shows the sand effect,
	/// calls InvokeCubeAttack, and passes the effect object to GameEngine.
	/// </summary>
	private bool InvokeDestroyEffect(bool destroying = false)
	{
		GameObject t = null;

		if(destroying) {
			t = (GameObject)UnityEngine.Object.Instantiate (this.DestroyEffectLighting);
			t.transform.parent = this.transform.parent.parent;
			t.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			// Effects sit 0.1 in front of the tile in world z and are scaled to one tile's width
			// and height.
			t.transform.localScale = new Vector3 (GameEngine.GetInstance ().tileWidth, GameEngine.GetInstance ().tileHeight, 1f);
			MusicManager.GetInstance().PlaySE(1, 10, 1);
			return false;
		}

		if(IsBugCube() || IsMushroomCube()) {
			return false;
		}

		t = (GameObject)UnityEngine.Object.Instantiate (this.DestroyEffectSand);
		t.transform.parent = this.transform.parent.parent;
		t.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		t.transform.localScale = new Vector3 (GameEngine.GetInstance ().tileWidth, GameEngine.GetInstance ().tileHeight, 1f);
		InvokeCubeAttack();
		GameEngine.GetInstance().NotifyDestroying(_xCo, _yCo, t);
		return false;
	}

	/// <summary>
	/// Places the light effect next to the tile, under the same parent and at the same local
	/// position.
	/// </summary>
	public void DisplaySuperPowerLightAnim()
	{
		GameObject swapPrefabGameObject = (GameObject)Instantiate(superPowerLightPrefab);
		swapPrefabGameObject.transform.parent = this.transform.parent;
		swapPrefabGameObject.transform.localPosition = this.transform.localPosition;
	}

	/// <summary>
	/// Only types 1 to 6 have a disappear effect, and other types return without spawning one. The
	/// effect keeps no parent, and it is placed at the tile's world position 0.1 closer to the
	/// camera.
	/// </summary>
	private void DisplayCubeDisappearAnim()
	{
		GameObject obj = null;
		switch (this._type) {
		case 1:
			obj = (GameObject)UnityEngine.Object.Instantiate(this.DestroyEffectCube1);
			break;
		case 2:
			obj = (GameObject)UnityEngine.Object.Instantiate(this.DestroyEffectCube2);
			break;
		case 3:
			obj = (GameObject)UnityEngine.Object.Instantiate(this.DestroyEffectCube3);
			break;
		case 4:
			obj = (GameObject)UnityEngine.Object.Instantiate(this.DestroyEffectCube4);
			break;
		case 5:
			obj = (GameObject)UnityEngine.Object.Instantiate(this.DestroyEffectCube5);
			break;
		case 6:
			obj = (GameObject)UnityEngine.Object.Instantiate(this.DestroyEffectCube6);
			break;
		}

		if(null == obj) {
			return;
		}

		obj.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
