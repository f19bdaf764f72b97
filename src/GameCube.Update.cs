/*
 * Runs one tile's per-frame behaviour on the match-three board, driven entirely from Update.
 * Update first runs the cosmetic effects, the colour-change fade, the shakes and the bomb-label
 * fade, which keep playing regardless of board state. It then bails out while the game engine
 * reports pauses, camera moves or anything flying or splashing. After that it advances the timed
 * pending actions (diamond gather, slide, destroy, fall), the reshuffle fly-back and the
 * step-by-step move toward the tile's cell. The tile reports to the GameEngine singleton when it
 * lands, is destroyed or changes type. The Sniff* methods start the bounce effects by setting the
 * shared _sniff code, which CheckSniff advances each frame.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	void Update()
    {
        // Spin speed grows with BlackHoleSize and is scaled by Time.deltaTime, so the rotation is
        // the same at any frame rate.
        if (IsBlackHole() && BlackHoleSize > 0)
        {
            _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), PENDING_DESTROY_FRAME_COUNT_FALL * BlackHoleSize * Time.deltaTime);
        }
        if (testCube && testLabel != null)
        {
            testLabel.text = "[" + _xCo + "," + _yCo + "]" + _moving;
        }

        // Everything up to the pause check runs every frame, even while the board is paused or
        // busy, so these animations never freeze.
        UpdateSpreadIceAnim();
        UpdatePowerTips();
        UpdateWasherAnim();
        UpdateBowlingAnim();
        UpdateBearAnim();
        UpdateSpiderAnim();
        UpdatePanAnim();
        UpdateUFO2Anim();
        UpdateEggyPotAnim();
        UpdateWindmillAnim();
        UpdatePiggyAnim();
        UpdateCarriageAnim();
        UpdateBallSpotAnim();

        UpdateHintSniff();
        UpdateDragHighlightScale();
        UpdateMuskMove();
        UpdateFlowerRotate();

        // Colour change is a two-phase fade: alpha drops by 0.1 per frame to 0 (10 frames from
        // full), the type is swapped while invisible, then alpha rises back to 1 over about 10
        // more frames.
        if (_colorTypeChanging)
        {
            if (_colorTypeChangingDownFlag)
            {
                _cubeBackgroundSprite.alpha -= 0.1f;
                if (_cubeBackgroundSprite.alpha <= 0)
                {
                    // Only tiles whose type is one of the plain colours (1.._cubeTypeCount) get a
                    // new colour; a higher type fades out and back unchanged and leaves
                    // _colorTypeChangedFlag false. Random.Range with ints excludes the maximum,
                    // hence the +1: with 5 colours it returns 1 to 5.
                    if (_type <= GameEngine.GetInstance()._cubeTypeCount)
                    {
                        _type = Random.Range(1, GameEngine.GetInstance()._cubeTypeCount + 1);
                        _colorTypeChangedFlag = true;
                        SetCubeType(_type, false);
                    }
                    _colorTypeChangingDownFlag = false;
                }
            }
            else
            {
                _cubeBackgroundSprite.alpha += 0.1f;
                if (_cubeBackgroundSprite.alpha >= 1.0f)
                {
                    _colorTypeChanging = false;
                    // CubeColorChangingNum counts every tile in a colour fade, changed or not,
                    // while CubeColorTypeChangingNum below is decremented only for tiles whose
                    // type really changed.
                    GameEngine.GetInstance().CubeColorChangingNum--;
                    _colorTypeChangingDownFlag = false;
                    if (_colorTypeChangedFlag)
                    {
                        GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
                        GameEngine.GetInstance().NotifyPendingCheckIfCanSwitch();
                        _colorTypeChangedFlag = false;

                        GameEngine.GetInstance().CubeColorTypeChangingNum--;
                        // Power tips are recomputed once, by whichever changed tile finishes last,
                        // rather than once per tile.
                        if (GameEngine.GetInstance().CubeColorTypeChangingNum <= 0)
                        {
                            GameEngine.GetInstance().UpdateAllCubesPowerTips();
                        }
                    }
                }
            }
        }

        // Only trapped tiles of trap type 1 or 2 get the squash-and-stretch shake on their trap
        // overlay.
        if( (_trapped && _trappedType == 1) || (_trapped && _trappedType == 2) )
        {
            CheckTrappedShakeSniff();
        }
        if( IsChainHoney() )
        {
            CheckHoneyShakeSniff();
        }

        // The bomb counter label fades out, its text is replaced with the current _bombCounter
        // while it is invisible, and then it fades back in, so the new number never pops in at
        // full opacity.
        if (_bombLabelDownFlag)
        {
            _bombCounterLabel.alpha -= BOMB_LABEL_ALPHA_STEP;
            if (_bombCounterLabel.alpha <= 0)
            {
                _bombLabelDownFlag = false;
                _bombLabelUpFlag = true;
                _bombCounterLabel.text = _bombCounter.ToString();
            }
        }

        if (_bombLabelUpFlag)
        {
            _bombCounterLabel.alpha += BOMB_LABEL_ALPHA_STEP;
            if (_bombCounterLabel.alpha >= 1.0f)
            {
                _bombLabelUpFlag = false;
                // The bomb goes off only after the fade-in completes, so the player first sees the
                // counter reach zero.
                if (_bombCounter <= 0)
                {
                    DestroyMeBomb(false);
                }
            }
        }

        // Incremented before any early return, so this frame counter keeps advancing while paused
        // or blocked.
        _powerFrameIndex++;

        // A tile in a falling-clear move keeps moving during pause so it can finish leaving the
        // board.
        if (GameEngine.GetInstance().IsGamePause() && !_fallingClear)
        {
            return;
        }
        if (GameEngine.GetInstance().IsViewWindowMoving())
        {
            CheckSniff();
            
            return;
        }
        if (GameEngine.GetInstance().HaveMuskMoving())
        {
            return;
        }
        // A tile with a negative coordinate skips all pending actions and movement below.
        if (_xCo < 0 || _yCo < 0)
        {
            return;
        }
        bool DEBUG = false;
        if (DEBUG) Debug.Log("GameCUbe  Update  enter ");
        // Diamond gather is deferred: it fires on the first frame the index exceeds 12, after
        // which the flag is cleared so it runs once.
        if (_pendingDiamondGather)
        {
            _pendingDiamondFrameIndex++;
            if (_pendingDiamondFrameIndex > 12)
            {
                DiamondGather();
                _pendingDiamondGather = false;
            }
        }
        if (_pendingSlide)
        {
            _pendingSlideFrameIndex++;
            // Uses equality, so the counter must start below PENDING_DESTROY_FRAME_COUNT_FALL +
            // _delayFrames. On that frame the engine is told the old cell is empty (passing
            // false), then the tile adopts the target cell and starts moving there.
            if (_pendingSlideFrameIndex == PENDING_DESTROY_FRAME_COUNT_FALL + _delayFrames)
            {
                _pendingSlide = false;
                GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _xCo, _yCo, false);
                _xCo = _pendingSlideX;
                _yCo = _pendingSlideY;
                StartMove(1f);
            }
        }
        // Destroy sequence: the destroy effect fires at frame 10 + _delayFrames, the engine is
        // notified at PENDING_DESTROY_FRAME_COUNT_FALL + _delayFrames, and every frame in between
        // the tile shakes around lastPosition and returns, so it never moves or falls while dying.
        if (_pendingDestroy)
        {
			bool chainFlag = false;
			_pendingDestroyFrameCount++;
			if (_pendingDestroyFrameCount == 12 + _delayFrames - 2){
				// Types 32 to 35 are egg-coloured tiles. If LastEggScript is this tile it grows
				// instead of dying; otherwise it destroys itself and launches a bullet that flies
				// to that egg, raising the egg's EggBulletNum. Either way Update returns here.
				if (_type == 32 ||
                    _type == 33 ||
                    _type == 34 || 
                    _type == 35)
                {
                    if (LastEggScript != null)
                    {
                        if (LastEggScript.gameObject.Equals(this.gameObject))
                        {
                            _eggGrowFlag = true;
                            GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX, _lastCOY);
                            _pendingDestroy = false;
                        }
                        else
                        {
                            GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY, true);
                            // Unity defers Object.Destroy to the end of the frame, so transform
                            // and _type are still readable below when the bullet is placed and
                            // typed.
                            Object.Destroy(gameObject);
                            GameObject newBullet = Object.Instantiate(EggBulletPrefab) as GameObject;
                            newBullet.transform.parent = transform.parent;
                            newBullet.name = "eggBullet";
                            newBullet.transform.localPosition = transform.localPosition;
                            EggBulletScript bulletScript = newBullet.GetComponent(typeof(EggBulletScript)) as EggBulletScript;
                            bulletScript.FlyTo(LastEggScript);
                            bulletScript.SetType(_type);
                            LastEggScript.EggBulletNum++;
							GameEngine.GetInstance().StartPowerLastForSeconds(POWER_TIPS_SHOW_ALPHA_MIN);
							MusicManager.GetInstance().PlaySE(39, POWER_TIPS_FRAME_COUNT, 3);

                        }
                        return;
                    }
                }

				// InvokeDestroyEffect's result decides whether the destroy is cancelled: chainFlag
				// is false on every other frame, so the cancel branch below can only run on the
				// effect frame.
				chainFlag = InvokeDestroyEffect(true);
			    MusicManager.GetInstance().PlaySE(3, POWER_TIPS_FRAME_COUNT, 1);
				if (_type != 3) {
					MusicManager.GetInstance().PlaySE(3, POWER_TIPS_FRAME_COUNT, 3);
				}
			}
			// A cancelled destroy resets the counter and snaps the tile back to lastPosition to
			// undo the shake offset.
			if (chainFlag){
				_pendingDestroy = false;
				_pendingDestroyFrameCount = 0;
				transform.localPosition = lastPosition;
                if (DEBUG) Debug.Log("GameCUbe  Update  chainFlag returned ");
				return;
			} else {
				if (_pendingDestroyFrameCount == PENDING_DESTROY_FRAME_COUNT_FALL + _delayFrames) {
					// If the engine refuses the notification, stepping the counter back makes the
					// equality hold again next frame, so the notify is retried every frame until
					// it succeeds.
					if (!NotifyDestroyed(false))
					{
						_pendingDestroyFrameCount--;
					}
				}
				// Random.Range with ints gives -4 to 3, so the offset is at most 4 *
				// destroyingShakeFactor on each axis and is recomputed from lastPosition each
				// frame rather than accumulating.
				transform.localPosition = new Vector3(lastPosition.x + Random.Range(-4, 4) * destroyingShakeFactor, 
				                                        lastPosition.y + Random.Range(-4, 4) * destroyingShakeFactor, 
				                                        lastPosition.z);
				CheckDestroySniff();
				if (DEBUG) Debug.Log("GameCUbe  Update  pending destroyed returned ");
				return;
			}
		}

        if (_pendingFall)
        {
			_pendingFallFrameCount++;
			// Falling starts 6 frames after the fall is requested, assuming the counter starts at
			// 0.
			if (_pendingFallFrameCount == 6) {
				StartFall();
				_pendingFall = false;
			}
        }

        // While props, elevators, powers, eggs, beans or splashes are animating, tiles hold still
        // and only their bounce effects advance (the elevator case does not even do that).
        if (GameEngine.GetInstance().HavePropsFlying())
        {
            CheckSniff();
            return;
        }
		if (GameEngine.GetInstance().IsElivatorFlying()) {
			return;
		}
		if (GameEngine.GetInstance().HavePowerFlying() && !GameEngine.GetInstance().Splashing) {
            CheckSniff();
			return;
		}
		if( GameEngine.GetInstance().HavePowerFlying() )
        {
            CheckSniff();

            return;
        }
		if( GameEngine.GetInstance().HaveEggFlying() )
		{
            CheckSniff();

            return;
		}
		if ( GameEngine.GetInstance().PowerAnimingFlag )
        {
            CheckSniff();

            return;
        }
		if( GameEngine.GetInstance().HaveBeansFlying() )
		{
            CheckSniff();

            return;
		}
        if (GameEngine.GetInstance().SplashingCubes)
        {
            CheckSniff();
            return;
        }
        // Reshuffle fly-back lasts 30 frames. Each frame covers remaining distance / remaining
        // frames, plus a sideways push of direction * remaining * 0.4. At index 0 the tile moves
        // 1/30 of the gap plus 12 units along the direction; at index 29 it closes the whole gap
        // plus 0.4. The final position is then snapped exactly to the cell.
        if (_reinitFlying)
        {
            Vector3 movingDelta = (GameEngine.GetInstance().GetCubePosition(_xCo, _yCo) - transform.localPosition) / (30 - _reinitFlyFrameIndex);
            transform.localPosition += movingDelta;
            transform.localPosition += new Vector3(_reinitFlyDirectionX * (30 - _reinitFlyFrameIndex) * 0.4f, _reinitFlyDirectionY * (30 - _reinitFlyFrameIndex) * 0.4f, 0);
            _reinitFlyFrameIndex++;
            if (_reinitFlyFrameIndex >= 30)
            {
                _reinitFlying = false;

                _lastCOX = _xCo;
                _lastCOY = _yCo;

                transform.localPosition = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                // Only after the snap is the engine told the tile sits in its cell, and the select
                // bounce can start because _reinitFlying is already false.
                GameEngine.GetInstance().NotifyCubeReinitAtPosition(_xCo, _yCo, GetCubeType(), this.gameObject);

                SniffSelectJump();
            }


            // Returning here skips CheckSniff for every frame of the fly-back.
            return;
        }

        if (_moving)
        {
            // Moving tiles wait while any tile on the board is still being destroyed.
            if (GameEngine.GetInstance().HaveDestroyingCubes())
            {
                CheckSniff();
                if (DEBUG) Debug.Log("GameCUbe  Update  HaveDestroyingCubes  returned ");
                return;
            }
            bool freeFallFlag = false;
            Vector3 targetPos;
            if (IsBugCube())
            {
                _bugFrameIndex++;
                if (_bugFrameIndex % 3 == 0)
                {
		    MusicManager.GetInstance().PlaySE(3, 10, 1);
                    GameObject newEffect = Object.Instantiate(DestroyEffectSand) as GameObject;
                    newEffect.transform.parent = transform.parent.parent;
                    newEffect.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
                    newEffect.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,
                            GameEngine.GetInstance().tileHeight, 1);
                }
            }
            // The target is chosen by priority: the halfway point of an arrow move, then the first
            // point of a volution move, then the cell's own position.
            if (_arrowMovingDirection > 0 && _arrowMovingHalfFlag)
            {
            	targetPos = _arrowMovingHalfPos;
            }
            else
            {
                if (_volutionMovingFlag && _volutionHalfFlag)
                {
                    targetPos = volutionP1;
                }
                else
                {
                    targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                }
            }
            // A falling-clear tile keeps its x but aims at y = -400 so it drops off the board, and
            // it is not registered in a cell when it arrives.
            if (_fallingClear)
            {
                targetPos = new Vector3(targetPos.x, -400, targetPos.z);
            }
            // Exact float comparison works because the steps below snap to the target once within
            // one step.
            if (targetPos.x == transform.localPosition.x)
            {
                if (targetPos.y == transform.localPosition.y)
                {
                    if (_arrowMovingDirection > 0 && _arrowMovingHalfFlag)
                    {
                        // On reaching the arrow halfway point the tile jumps to the opposite
                        // half-tile edge of its destination cell (1: half a tile to the right, 2:
                        // left, 3: below, 4: above) and travels the last half from there on later
                        // frames.
                        switch (_arrowMovingDirection)
                        {
                            case 1:
                                targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                                transform.localPosition = new Vector3(targetPos.x + GameEngine.GetInstance().tileWidth / 2, targetPos.y, targetPos.z);
                                break;
                            case 2:
                                targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
                                transform.localPosition = new Vector3(targetPos.x - GameEngine.GetInstance().tileWidth / 2, targetPos.y, targetPos.z);
                                break;
    						case 3:
    							targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
    							transform.localPosition = new Vector3(targetPos.x, targetPos.y - GameEngine.GetInstance().tileHeight / 2, targetPos.z);
    							break;
    						case 4:
    							targetPos = GameEngine.GetInstance().GetCubePosition(_xCo, _yCo);
    							transform.localPosition = new Vector3(targetPos.x, targetPos.y + GameEngine.GetInstance().tileHeight / 2, targetPos.z);
    							break;
                        }
                        _arrowMovingHalfFlag = false;
                        return;
                    }
                    else
                    {
                        if (_volutionMovingFlag && _volutionHalfFlag)
                        {
                            // The volution move teleports from volutionP1 to volutionP2, then
                            // continues toward the cell on later frames.
                            transform.localPosition = volutionP2;
                            _volutionHalfFlag = false;
                            return;
                        }
                        else
                        {
                            // Arrival at the final target: all movement flags are cleared and the
                            // current cell becomes the last known position before any notification
                            // is sent.
                            _moving = false;
                            _fruitsMoveFlag = false;
                            _fruitsDragFlag = false;
                            _volutionMovingFlag = false;
                            if (_arrowMovingDirection > 0)
                            {
                                GameEngine.GetInstance().NotifyCubeArrowMoveFinish(_xCo, _yCo, this);
                            }
                            _arrowMovingDirection = 0;
                            GameEngine.GetInstance().CubeArrowMovingNum--;
                            _lastCOX = _xCo;
                            _lastCOY = _yCo;
                            _falling = false;
                            // A drag-swipe arrival restores the pre-swipe rotation, reapplies the
                            // type's appearance and notifies the engine before starting the swipe
                            // bounce, whose direction comes from sniffDragSwipLeft.
                            if (sniffDragSwiping)
                            {
                                sniffDragSwiping = false;
                                transform.localRotation = _sniffOriRotate;
                                SetCubeType(_type, false);
                                GameEngine.GetInstance().NotifyCubeDragSwipeFinished(_lastCOX, _lastCOY, this.gameObject);
                                SniffDragSwipe(sniffDragSwipLeft);
                            }
                            else
                            {
                                SniffFallJump();
                            }
                            _cubeBackgroundSprite.transform.localRotation = origRotation;
                            if (!_fallingClear)
                            {
                                GameEngine.GetInstance().CubeAtPosition(_xCo, _yCo, _type, this.gameObject);
                            }
                            else
                            {
                                _fallingClear = false;
                            }
                            // The landing sound plays only on the tile's first arrival, as _falled
                            // is never reset here.
                            if (!_falled)
                            {
                                _falled = true;
                                MusicManager.GetInstance().PlaySE(2, POWER_TIPS_FRAME_COUNT, 2);
                            }
                                
                            if (DEBUG) Debug.Log("GameCUbe  Update  CubeAtPosition  returned ");
                            return;
                        }
                    }
                }
            }

			// Vertical movement goes MoveSpeed per frame and snaps to target.y when the remaining
			// gap is smaller than one step.
			if (targetPos.y != transform.localPosition.y) {
				if (transform.localPosition.y > targetPos.y) {
                    if (transform.localPosition.y - targetPos.y < MoveSpeed)
                    {
						transform.localPosition = new Vector3 (transform.localPosition.x, targetPos.y, 0);
					}
                    else
                    {
                        // Arrow moves descend at full speed without the floor check.
                        if (_arrowMovingDirection > 0)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - MoveSpeed, 0);

                        }
                        else
                        {
                            float colFloor;
                            float colLeftFloor, colRightFloor;
                            colFloor = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo);
                            colLeftFloor = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo + 1);
                            colRightFloor = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo - 1);
                            if (transform.localPosition.x == targetPos.x)
                            {
                                colFloor = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo);
                            }
                            else if (transform.localPosition.x < targetPos.x)
                            {
                                colFloor = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo + 1);
                            }
                            else
                            {
                                colFloor = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo - 1);
                            }
                            colFloor = GameEngine.GetInstance().GetCubePosYWithTargetEx(_xCo - 1, _yCo);
                            // The floor is read for cell (_xCo - 1, _yCo). When it is positive and
                            // one more step would go below floor + tileHeight, the tile holds its
                            // height this frame and freeFallFlag also blocks the sideways step
                            // below. With no positive floor it keeps falling freely.
                            if (colFloor > 0)
                            {
                                if (transform.localPosition.y - MoveSpeed > colFloor + GameEngine.GetInstance().tileHeight)
                                {
                                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - MoveSpeed, 0);
                                }
                                else
                                {
                                    freeFallFlag = true;
                                }
                            }
                            else
                            {
                                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - MoveSpeed, 0);
                            }
                            
                        }
                    }
				} else {
                    if (targetPos.y - transform.localPosition.y < MoveSpeed)
                    {
						transform.localPosition = new Vector3 (transform.localPosition.x, targetPos.y, 0);
					}
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + MoveSpeed, 0);
                    }
				}
			}
            // Sideways movement runs at 0.6 * MoveSpeed, slower than falling, so diagonal slides
            // look like a drop with drift; the background spins in the travel direction and its
            // rotation is restored once x is aligned.
            if (transform.localPosition.x != targetPos.x)
            {
				if (transform.localPosition.x > targetPos.x) {
                    if (transform.localPosition.x - targetPos.x < MoveSpeed * 0.6f)
                    {
						transform.localPosition = new Vector3 (targetPos.x, transform.localPosition.y, 0);
					}
                    else
                    {
                        if (!freeFallFlag)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x - MoveSpeed * 0.6f, transform.localPosition.y, 0);
                        }
                    }
                    _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), BLOCK_FALL_ROTATE_SPEED * Time.deltaTime);
				} else {
                    if (targetPos.x - transform.localPosition.x < MoveSpeed * 0.6f)
                    {
						transform.localPosition = new Vector3 (targetPos.x, transform.localPosition.y, 0);
					}
                    else
                    {
                        if (!freeFallFlag)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x + MoveSpeed * 0.6f, transform.localPosition.y, 0);
                        }
                    }
                    _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, -1), BLOCK_FALL_ROTATE_SPEED * Time.deltaTime);
				}
            }
            else
            {
                _cubeBackgroundSprite.transform.localRotation = origRotation;
            }
        }
        // Reached only when no earlier branch returned, so the bounce effect advances after
        // movement for this frame.
        CheckSniff();
        if (DEBUG) Debug.Log("GameCUbe  Update  normal leave ");
	}

    /// <summary>
    /// Null-guarded, so it can be called before the sprite is assigned.
    /// </summary>
    public void ResetCubeRotation()
    {
        if (_cubeBackgroundSprite != null)
        {
            _cubeBackgroundSprite.transform.localRotation = origRotation;
        }
    }
	
    /// <summary>
    /// Every Sniff* starter shares the same rules: it is ignored while the tile is moving or
    /// fly-back is active, it stops any running effect, records the transform, then sets _sniff to
    /// its own code (drag swipe 4, destroy jump 7, stage jump 3, select jump 2, fall jump 1, output
    /// increase 8) along with that effect's direction and scale fields.
    /// </summary>
    public void SniffDragSwipe(bool dLeft)
    {
        if (Trapped && TrappedType == 1)
        {
            Debug.Log("SniffDragSwipe  enter backup  y=" + this.transform.localPosition.y);
        }
        if (_moving)
        {
            return;
        }
        if (_reinitFlying)
        {
            return;
        }
        if (_sniff > 0)
        {
            StopSniff();
        }

        BackupSniffPos();
        
        _sniff = 4;
        sniffDragSwipeDirection = true;
        sniffDragSwipMagicFlag = dLeft;
        sniffDragSwipeWScaleAmt = 1;
        sniffDragSwipeScaleTimes = 1;
    }

    /// <summary>
    /// Starts code 7 with its own destroy-jump direction and scale fields.
    /// </summary>
    public void SniffDestroyJump()
    {
        if (Trapped && TrappedType == 1)
        {
            Debug.Log("SniffStageJump  enter backup  y=" + this.transform.localPosition.y);
        }
        if (_moving)
        {
            return;
        }
        if (_reinitFlying)
        {
            return;
        }
        if (_sniff > 0)
        {
            StopSniff();
        }

        BackupSniffPos();

        _sniff = 7;
        sniffDestroyScaleDirection = true;
        sniffDestroyScaleAmt = 1;
        sniffDestroyScaleTimes = 1;
    }

    public void SniffStageJump()
    {
        if (_moving)
        {
            return;
        }
        if( _reinitFlying )
        {
            return;
        }
        if( _sniff > 0 )
        {
            StopSniff();
        }

        BackupSniffPos();

        _sniff = 3;
        sniffStageJumpDirection = true;
        sniffStageJumpWScaleAmt = 1;
        sniffStageJumpScaleTimes = 1;
    }

    public void SniffSelectJump()
    {
        if (_moving)
        {
            return;
        }
        if (_reinitFlying)
        {
            return;
        }
        if (_sniff > 0)
        {
            StopSniff();
        }

        BackupSniffPos();

        _sniff = 2;
        sniffSelectJumpDirection = true;
        sniffSelectJumpWScaleAmt = 1;
        sniffSelectJumpScaleTimes = 1;
    }

    /// <summary>
    /// Unlike the other starters this one does not restart itself if already running and does not
    /// call BackupSniffPos, so any transform backup stays the one made for the previous effect.
    /// </summary>
    public void SniffOutputIncrease()
    {
        if (_sniff == 8)
        {
            return;
        }
        if (_moving)
        {
            return;
        }
        if (_reinitFlying)
        {
            return;
        }
        if (_sniff > 0)
        {
            StopSniff();
        }

        _sniff = 8;
        sniffOutputIncreaseDirection = true;
        sniffOutputIncreaseWScaleAmt = 1f;
        sniffOutputIncreaseScaleTimes = 1;
        sniffOutputIncreaseAmt = 1f;
    }
    
    public void SniffFallJump()
    {
        if (_moving)
        {
            return;
        }
        if (_reinitFlying)
        {
            return;
        }
        if (_sniff > 0)
        {
            StopSniff();
        }

        BackupSniffPos();

        _sniff = 1;
        sniffFallJumpDirection = true;
        sniffFallJumpWScaleAmt = 1;
        sniffFallJumpScaleTimes= 1;
    }

    /// <summary>
    /// Records position, rotation and scale as they are when an effect starts, and sets
    /// _backupedPos to mark that the copy is present; SniffDragSwipe's landing restores rotation
    /// from _sniffOriRotate.
    /// </summary>
    private void BackupSniffPos()
    {
        _backupedPos = true;
        _sniffOriPosition = transform.localPosition;
        _sniffOriRotate = transform.localRotation;
        _sniffOriScale = transform.localScale;
    }

    /// <summary>
    /// Only arms the hint; UpdateHintSniff plays it, one 30-frame cycle per repetition. If
    /// hintTimes is 0 or less, one cycle still plays, because the count is checked only after a
    /// cycle ends.
    /// </summary>
    public void ShowHintSniff(int hintDirection, int hintTimes)
    {
        sniffHintFlag = true;
        sniffHintTimes = 0;
        maxSniffHintTimes = hintTimes;
        sniffHintDirection = hintDirection;
        sniffHintFrameIndex = 0;
    }

    private void UpdateHintSniff()
    {
        if (sniffHintFlag)
        {
			// On the first frame of a cycle the background sprite is pushed 8 units (1: left, 2:
			// right, 3: up, 4: down); direction values outside 1 to 4 leave it where it is.
			if( sniffHintFrameIndex == 0 )
			{
                switch (sniffHintDirection)
                {
                    case 4:
                        _cubeBackgroundSprite.transform.localPosition = new Vector3(0, -8, 0);
                        break;
                    case 1:
                        _cubeBackgroundSprite.transform.localPosition = new Vector3(-8, 0, 0);
                        break;
                    case 2:
                        _cubeBackgroundSprite.transform.localPosition = new Vector3(8, 0, 0);
                        break;
                    case 3:
                        _cubeBackgroundSprite.transform.localPosition = new Vector3(0, 8, 0);
                        break;
                }
			}
			else
			{
                // Each later frame removes the fraction index/30 of the current offset, so it
                // eases back toward zero: frame 1 keeps 29/30, frame 2 keeps 28/30 of that,
                // reaching 0 on frame 30.
                _cubeBackgroundSprite.transform.localPosition = _cubeBackgroundSprite.transform.localPosition -
                    _cubeBackgroundSprite.transform.localPosition * sniffHintFrameIndex / 30;
			}
			sniffHintFrameIndex++;
			if(sniffHintFrameIndex >= 30)
			{
				sniffHintTimes++;
				if(sniffHintTimes >= maxSniffHintTimes )
				{
					sniffHintFlag = false;
				}
				else
				{
					sniffHintFrameIndex = 0;
				}
			}
        }
    }

    private void CheckDestroySniff()
    {
    }


    /// <summary>
    /// Squash and stretch over an 80-frame loop. With step s, the first half gives width (2 - amt)
    /// and height amt, where amt = 1 - (20 - i) * s, so the overlay is at natural size at i = 20
    /// and 1 + 19s wide at i = 39. The second half swaps the axes, and both the jump at 40 and the
    /// wrap at 80 meet exactly, so the motion is continuous.
    /// </summary>
    private void CheckTrappedShakeSniff()
    {
        int relativeIndex = shakeSniffIndex % 80;
        float amt;
        if (relativeIndex >= 40)
        {
            relativeIndex -= 40;
            amt = 1 - (20 - relativeIndex) * SNIFF_SHAKE_SCALE_STEP;
            // With no fill sprite it returns before advancing shakeSniffIndex, so the cycle stays
            // frozen.
            if (_trappedFillSprite == null)
            {
                return;
            }
            _trappedFillSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * amt,
                                                                GameEngine.GetInstance().tileHeight * (2 - amt), 1);

        }
        else
        {
            amt = 1 - (20 - relativeIndex) * SNIFF_SHAKE_SCALE_STEP;
            if (_trappedFillSprite == null)
            {
                return;
            }
            _trappedFillSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * (2 - amt),
                                                                GameEngine.GetInstance().tileHeight * amt, 1);
        }
        shakeSniffIndex++;
    }

    /// <summary>
    /// Same squash-and-stretch curve applied to the child named "Chain". shakeSniffIndex is shared
    /// with the trapped shake, so a tile running both in one frame advances two steps.
    /// </summary>
    private void CheckHoneyShakeSniff()
    {
        int relativeIndex = shakeSniffIndex % 80;
        float amt;
        // A missing Chain child ends the call without advancing the shake index.
        if (transform.FindChild("Chain") == null)
        {
            return;
        }
        UISprite chain = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
        if (relativeIndex >= 40)
        {
            relativeIndex -= 40;
            amt = 1 - (20 - relativeIndex) * SNIFF_SHAKE_SCALE_STEP;
            chain.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * amt,
                                                                GameEngine.GetInstance().tileHeight * (2 - amt), 1);
        }
        else
        {
            amt = 1 - (20 - relativeIndex) * SNIFF_SHAKE_SCALE_STEP;
            chain.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * (2 - amt),
                                                                GameEngine.GetInstance().tileHeight * amt, 1);
        }
        shakeSniffIndex++;

    }

}
