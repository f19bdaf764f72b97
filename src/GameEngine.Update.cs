/*
 * Runs the puzzle board's per-frame state machine and builds the board from the level layout. Each
 * Update first advances timers, the frame-rate sample and the screen shake. It then services
 * deferred checks, namely the no-move reshuffle, the empty-cell refill and the training step, each
 * of which waits a few quiet frames before firing. Next come the reshuffle animations, the
 * view-window scroll and the fruit-move check. From the destruction phase onward, splash time,
 * time bonus, clear, lose, victory and pause each return early, so an active one blocks every
 * block below it. In init state 1, each frame reads StageManager's background markers for one row
 * of cells and rewrites them as they are consumed.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour {
	/// <summary>
	/// Unity calls this once per frame. Almost all pacing here counts frames rather than seconds.
	/// The exceptions are the frame-rate window, which uses Time.deltaTime, and the stage time
	/// limit and idle-hint timer, which use DateTime.Now. Each phase is started by a flag set
	/// outside this method and is paced by its own frame index here, so the order of the blocks
	/// below is the priority order.
	/// </summary>
	private void Update() {
	
		// This runs before any early return, so it is still called while the game is paused, while
		// cubes are being destroyed and during every end-of-level phase.
		PackageManager.GetInstance().UpdateTime();
		
		// Frame-rate sampling: timeleft counts down one updateInterval of real time while frames
		// counts the frames in it. For example, with updateInterval 0.5 and a steady 60 fps,
		// currentFrameRate becomes 30. It is frames per interval, and equals frames per second
		// only when updateInterval is 1.
		timeleft -= Time.deltaTime;
		frames++;
		// This counter cycles through VIEW_WINDOW_MOVE_INIT_SPEED + 1 values, from 0 up to the
		// constant and back to 0, one step per frame.
		_powerTipsFrameIndex++;
		if( _powerTipsFrameIndex > VIEW_WINDOW_MOVE_INIT_SPEED )
		{
			_powerTipsFrameIndex = 0;
		}
        // On expiry the remaining time is reset to a full updateInterval and the negative
        // overshoot is dropped. Each sample window therefore starts fresh and may run slightly
        // longer than updateInterval in wall time.
        if (timeleft <= 0.0)
        {
            timeleft = updateInterval;
            currentFrameRate = frames;
            frames = 0;
        }

		// shake effect
        if (_shaking)
        {
            // The shake lasts 12 jittering frames, and the 13th frame restores the saved origin.
            // shakeFrameIndex is never reset here, so whoever sets _shaking must also reset the
            // index and store _shakeOrigPosition first, or the shake ends at once.
            shakeFrameIndex++;
			if (shakeFrameIndex > 12 )
            {
                _gamePanel.transform.localPosition = _shakeOrigPosition;
                _shaking = false;
            }
            else
            {
                // Each frame's offset is drawn fresh around _shakeOrigPosition rather than added
                // to the last position, so the panel cannot drift. x and y each move by a uniform
                // amount in [-shakeAmt, shakeAmt], and z is left unchanged.
                _gamePanel.transform.localPosition = new Vector3(_shakeOrigPosition.x + UnityEngine.Random.Range(-shakeAmt, shakeAmt), _shakeOrigPosition.y + UnityEngine.Random.Range(-shakeAmt, shakeAmt), _shakeOrigPosition.z);
            }
        }

		// 消除状态优于交换状态
		DestroyCubeCurrentFrameFlag = false;
		// The per-frame destroy flag was cleared just above this call, so anything StageManager or
		// later code sets during this frame starts from false.
		StageManager.GetInstance().Update();
		
		// Deferred no-move check: the counter advances only on frames when neither musk nor cubes
		// are moving. It is not reset when movement resumes, so quiet frames add up across
		// interruptions. The check fires once the count exceeds PENDING_CHECK_FRAME_GAP, which
		// takes PENDING_CHECK_FRAME_GAP + 1 quiet frames.
		if( _pendingCheckIfCanSwitch ) {
			if( !HaveMuskMoving() && !HaveMovingCubes() ) {
				_pendingCheckFrameIndex++;
			}
			if( _pendingCheckFrameIndex > PENDING_CHECK_FRAME_GAP ) {
				_pendingCheckIfCanSwitch = false;
				// The empty branch is deliberate: if CheckDisappearAll reports true, the no-move
				// test is skipped for this pass. GameReinit runs only when there is nothing to
				// clear and CheckIfCanSwitch also finds no legal swap.
				if( CheckDisappearAll() )
				{
				}
				else if( !CheckIfCanSwitch() ) {
					GameReinit();
				}
			}
		}

		// 空格补偿待完成
		if( _pendingCheckEmpty )
		{
			// Empty-cell refill waits for 9 frames with no musk moving, counted cumulatively,
			// before calling CheckEmptyCubeAll once. Cube movement does not delay this check; only
			// musk movement does.
			if( !HaveMuskMoving() )
			{
				_pendingCheckEmptyFrameIndex++;
			}
			if( _pendingCheckEmptyFrameIndex > 8 )
			{
				_pendingCheckEmpty = false;
				CheckEmptyCubeAll();
			}
		}
		
		// 新手引导补偿完成
		if( _checkTraningPending && !HaveMovingCubes() )
		{
			// The training step advances on the 11th frame with no moving cubes, counted
			// cumulatively, and then calls CheckNextTrainingStep exactly once, because the pending
			// flag is cleared first.
			_checkTraningPendingFrameIndex++;
			if( _checkTraningPendingFrameIndex > 10 )
			{
				_checkTraningPending = false;
				MessageWindow.GetInstance().CheckNextTrainingStep();
			}
		}

		// 游戏重设阵型待完成
		if( _gameNewReinitFlaging ) 
		{
			// This reshuffle runs in two steps: frame 1 plays a sound and shows a banner, and
			// frame 60 computes and starts the swaps. The flag is not cleared in this method, so
			// the index keeps climbing past 60. The == tests make each step fire only once.
			_gameNewReinitFrameIndex++;
			if( _gameNewReinitFrameIndex == 1 )
			{
				MusicManager.GetInstance().PlaySE(31, VIEW_WINDOW_MOVE_INIT_SPEED, 3);
				GameObject tag;
				// The banner starts at zero scale under _powerPanel. Subtracting the panel's own
				// local x and y puts it at (320, 420) in the panel's parent space, assuming the
				// panel has unit scale. For example, a panel at (20, -100) gives the banner local
				// (300, 520).
				tag = Instantiate( victorySpritePrefab ) as GameObject;
				tag.transform.parent = _powerPanel.transform;
				tag.transform.localScale = new Vector3((float)(0.0), (float)(0.0), (float)(0.0));
				tag.transform.localPosition = new Vector3((float)(320 - _powerPanel.transform.localPosition.x), (float)(420 - _powerPanel.transform.localPosition.y), (float)(-10));
				// The component is looked up by its type name as a string, so renaming the
				// SpriteUpInDownOut1 class makes this lookup return null. The four settings
				// configure the banner's sprite, draw depth, entry offset and lifetime.
				SpriteUpInDownOut1 uiButton = tag.GetComponent("SpriteUpInDownOut1") as SpriteUpInDownOut1;
				uiButton.SpriteName = "NoMatch1";
				uiButton.Depth = 34;
				uiButton.InYOffsetPos = 80;
				uiButton.LastTime = 0.8f;
			}
			if( _gameNewReinitFrameIndex == 60 )
			{
				GameCube gc;
				// targetFlag codes: -1 is a free cell that can be shuffled, -2 an empty cell, -3 a
				// cube that IsCubeCanReinit rejects, and 0 or more the encoded position of the
				// swap partner. Only the visible 10-row window is filled in. Rows outside it keep
				// C#'s default of 0 and are never read.
				int[,] targetFlag = new int[row, colum];
				// reinitTryTimes is incremented on every reshuffle attempt; this method never
				// reads or resets it.
				reinitTryTimes++;
				// The window covers rows _currentWindowStartRow through _currentWindowStartRow +
				// 9, so _currentWindowStartRow + 10 must not exceed row, or these indexes leave
				// the array.
				for( int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; i++ )
				{
					for( int j = 0; j < colum; j++ )
					{
						targetFlag[i, j] = -1;
						if( _cubeData[i, j] == null )
						{
							targetFlag[i, j] = -2;
						}
						else
						{
							gc = _cubeData[i, j].GetComponent("GameCube") as GameCube;
							if( !IsCubeCanReinit(gc) )
							{
								targetFlag[i, j] = -3;
							}
						}
					}
				}
				// generate target
				for( int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; i++ )
				{
					for( int j = 0; j < colum; j++ )
					{
						if( targetFlag[i, j] == -2 )
						{
							continue;
						}
						if( targetFlag[i, j] == -3 )
						{
							continue;
						}
						if( targetFlag[i, j] >= 0 )
						{
							continue;
						}
						
						// Pairing pass: each cell still at -1 picks a random start cell and scans
						// the window cyclically. The first other cell still at -1 whose cube can
						// be reinitialised becomes its partner, and each cell records the other's
						// code, which forms a swap pair. Cells already paired are skipped here.
						gc = _cubeData[i, j].GetComponent("GameCube") as GameCube;
						if( IsCubeCanReinit(gc) )
						{
							int baseI;
							int baseJ;
							// The int overload of UnityEngine.Random.Range excludes its upper
							// bound, so baseI stays inside the window rows and baseJ stays in
							// 0..colum-1.
							baseI = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
							baseJ = UnityEngine.Random.Range(0, colum);
							bool targetFound = false;
							// Because the position is advanced before it is tested, the 10 * colum
							// - 1 steps visit every window cell except the random start cell
							// itself. For example, with colum 9 that is 89 of the 90 cells.
							for( int searchTime = 0; searchTime < 10 * colum - 1; searchTime++ ) 
							{
								// The scan steps in row-major order: past the last column it moves
								// to column 0 of the next row, and past the window's last row it
								// wraps to the window's first row.
								baseJ++;
								if( baseJ >= colum ) 
								{
									baseJ = 0;
									baseI++;
									if( baseI >= _currentWindowStartRow + 10 )
									{
										baseI = _currentWindowStartRow;
									}
								}
								
								// A cell cannot pair with itself. This matters when the random
								// start lands just before (i, j).
								if( baseI == i && baseJ == j )
								{
									continue;
								}
								if( targetFlag[baseI, baseJ] == -2 )
								{
									continue;
								}
								if( targetFlag[baseI, baseJ] == -3 )
								{
									continue;
								}
								if( targetFlag[baseI, baseJ] == -4 )
								{
									continue;
								}
								if( targetFlag[baseI, baseJ] >= 0 )
								{
									continue;
								}
								
								gc = _cubeData[baseI, baseJ].GetComponent("GameCube") as GameCube;
								if( IsCubeCanReinit(gc) )
								{
									// The partner code packs a cell as row-index * row + column.
									// For example, with row 12, cell (3, 5) encodes as 41, and
									// decoding gives 41 / 12 = 3 and 41 % 12 = 5. This round trip
									// holds only while the column is less than row.
									targetFlag[baseI, baseJ] = i * row + j;
									targetFlag[i, j] = baseI * row + baseJ;
									targetFound = true;
									break;
								}
							} // for
							
							// When no partner is found, both loop counters are overwritten with
							// VIEW_WINDOW_MOVE_INIT_SPEED. The pairing loops then continue from
							// that value rather than from the next cell, so changing that constant
							// changes this behaviour.
							if( !targetFound )
							{
								i = j = VIEW_WINDOW_MOVE_INIT_SPEED;
							}
						}
					} // for
				} // for
				
				// Apply pass: each paired cell sends its cube to the partner's coordinates and
				// starts its fly animation. Both halves of a pair are visited, so the two cubes
				// trade places. _cubeData itself is not rewritten in this loop.
				for( int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; i++ )
				{
					for( int j = 0; j < colum; j++ )
					{
						if( targetFlag[i, j] >= 0 )
						{
							gc = _cubeData[i, j].GetComponent("GameCube") as GameCube;
							// A cell is moved only if its partner's slot also holds a partner
							// code. A one-sided entry is skipped, so no cube flies onto a cell
							// that would not fly back.
							if( targetFlag[targetFlag[i, j] / row, targetFlag[i, j] % row] < 0 )
							{
								continue;
							}
							gc.SetGameCoordinate(targetFlag[i, j] / row, targetFlag[i, j] % row);
							gc.StartReinitFly();
						}
					}
				} // for
				// The string form of StartCoroutine finds the coroutine by name on this
				// MonoBehaviour. The name must match the method exactly, and the coroutine begins
				// after the swap flights have started.
				StartCoroutine("WaitForCheckNewReinit");
			}		
		}
		// 游戏重设阵型待完成
		if( _gameReinitFlaging )	
		{
			// Scale-out, retype, scale-in reshuffle. Take GAME_REINIT_FRAME_COUNT as 30 for
			// illustration: frame 15 shows scale 0.5 and frame 30 calls ReinitCubesTypes. Frame 45
			// is back at 0.5 and frame 59 at about 0.97. Frames 60 to 89 hit no branch and hold
			// that scale, and frame 90 sets 1.0 and ends the phase. The divisor 30 is fixed and
			// does not follow the constant.
			_gameReinitFrameIndex++;
			if( _gameReinitFrameIndex < GAME_REINIT_FRAME_COUNT )
			{
				SetAllCubesScale(1.0f - _gameReinitFrameIndex * 1.0f / 30.0f );
			}
			else if( _gameReinitFrameIndex == GAME_REINIT_FRAME_COUNT )
			{
				ReinitCubesTypes();
			}
			else if( _gameReinitFrameIndex < 60 )
			{
				SetAllCubesScale( (_gameReinitFrameIndex - GAME_REINIT_FRAME_COUNT) * 1.0f / 30.0f );
			}
			else if( _gameReinitFrameIndex >= 90 )
			{
				SetAllCubesScale(1.0f);
				_gameReinitFlaging = false;
				// After the reshuffle, the same clear-or-no-move test as the deferred check runs.
				// If no swap is possible, GameReinit starts another reshuffle.
				if( CheckDisappearAll() ) {
				}
				else if( !CheckIfCanSwitch() ) {
					UnityEngine.Debug.Log("There is no swich you can do. Should restart this game!!! again");
					GameReinit();
				}
				// Restarting lastMatchTime holds off the 4-second auto hint, counted from the
				// moment the reshuffle ends.
				lastMatchTime = System.DateTime.Now;
			}
		}
					
		// The super power flag clears only after more than 5 frames with no child named SuperPower
		// under the game panel. The counter is not reset if the child reappears, so those 5 frames
		// need not be consecutive.
		if( _superPowerFlag && _gamePanel.transform.FindChild("SuperPower") == null ) {
			_superPowerFrameIndex++;
			if( _superPowerFrameIndex > 5 )
			{
				_superPowerFlag = false;
			}
		}
		
		// move  view window around -------start
		if( _viewWindowSlipping )
		{			
			// destY is the panel y that shows _currentWindowStartRow at the top. For example,
			// start row 5 with tileHeight 80 gives -400.
			float destY; 
			destY = -_currentWindowStartRow * tileHeight;
			float along;
			// along is computed before this frame's speed change, so each acceleration or braking
			// step takes effect on the next frame. At the 240 cap and 60 fps, the panel moves 4
			// units per frame.
			along = viewWindowSpeed * Time.deltaTime;
			// Within 150 units of the target, the speed drops by 2 per frame down to a floor of
			// 100, which makes the scroll ease in. Farther away, it rises by 2 per frame up to a
			// cap of 240.
			if( Mathf.Abs(_gamePanel.transform.localPosition.y - destY) <= 150.0f )
			{
				viewWindowSpeed -= 2.0f;
				if( viewWindowSpeed < 100.0f )
				{
					viewWindowSpeed = 100.0f;
				}
			}
			else
			{
				viewWindowSpeed += 2.0f;
				if( viewWindowSpeed > 240.0f )
				{
					viewWindowSpeed = 240.0f;
				}
			}
			
			// Snapping as soon as the remaining distance is within one step keeps the panel from
			// overshooting and swinging back and forth around destY.
			if( Mathf.Abs(_gamePanel.transform.localPosition.y - destY) <= along)
			{
				SetViewWindowByY(destY);
				_viewWindowSlipping = false;
				// The first completed scroll marks init as finished. The auto-hint timer in the
				// playing block only runs after this.
				if( !gameInitFinished )
				{
					gameInitFinished = true;
					lastMatchTime = System.DateTime.Now;
				}
				// The board height is narrowed to the bottom of the view window. Every later loop
				// bounded by row, including the lose animation and the next init, stops there.
				row = _currentWindowStartRow + 10;
				DestoryCubesAboveRow();
				CheckEmptyCubeAll();
				_orignalPosition = _gamePanel.transform.localPosition;				
				GameTopBannerView.GetInstance().UpdateTargetObj();
				
				// The result of CheckDisappearAll is ignored here, unlike in the other checks. The
				// pending no-move check is still scheduled from frame 0, so the test runs again
				// once movement has settled.
				CheckDisappearAll();
				if( !CheckIfCanSwitch() ) {
					GameReinit();
				}				
				_pendingCheckIfCanSwitch = true;
				_pendingCheckFrameIndex = 0;
				UpdateAllCubesPowerTips();
				lastMatchTime = System.DateTime.Now;
			}
			else if( _gamePanel.transform.localPosition.y < destY )
			{
				// for arrow fruit which does not move enough to start fly in stage 2-7
				if( _gamePanel.transform.localPosition.y % tileHeight <= -60.0f )
				{
					// C#'s % keeps the dividend's sign, so for negative y the remainder lies in
					// (-tileHeight, 0]. For example, with tileHeight 80 and y -150, the remainder
					// is -70. A step of 15 gives -135 % 80 = -55, which crosses -60, and the row
					// passed is (int)(-150 / 80) = -1, since the cast truncates toward zero.
					if( (_gamePanel.transform.localPosition.y + along) % tileHeight > -60.0f )
					{
						CheckPowerFruitFlyAgain( (int)(_gamePanel.transform.localPosition.y / tileHeight) );
					}
				}
				// y below destY means the panel moves up by one step. Otherwise it moves down, and
				// the snap test above has already handled the last partial step.
				SetViewWindowByY(_gamePanel.transform.localPosition.y + along);
			}
			else {
				SetViewWindowByY(_gamePanel.transform.localPosition.y - along); 
			}
		}
		// move  view window around -------end

		// when view window stopped, begin pending check if 3 tail to destroy
		if( _pendingCheckFruitsMoveFlag )
		{
			// This check uses a 14-frame cycle: at phase 7, any pigs are destroyed, and at phase 0
			// the fruit-move check runs if nothing is being destroyed or moving. A busy phase 0
			// resets the index to 1, so the next phase 7 comes 6 frames later and the next phase 0
			// 13 frames later.
			_pendingCheckFruitsFrameIndex++;
			if( _pendingCheckFruitsFrameIndex % 14 == 7 ) {
				if( HavePigs() ) {
					DestoryAllPigs();
				}
			}
			if( _pendingCheckFruitsFrameIndex % 14 == 0 )
			{
				if( !DestroyingCubes && !HaveMovingCubes() )
				{
					CheckFruitsMoving();
					_pendingCheckFruitsMoveFlag = false;
				}
				else
				{
					_pendingCheckFruitsFrameIndex = 1;
				}
			}
		}

		// ------------ destroyingCubesFlag
		if( destroyingCubesFlag == true )
		{
			if( destroyingCubesFrameIndex % 1 == 0 )
			{
				// From the third flagged frame on, every frame in which destroyingCubesFlag is
				// still set stamps destroyingTime and starts DestroyingCubesStopCo again.
				destroyingCubesLastIndex++;
				if( destroyingCubesLastIndex > 2 )
				{
					destroyingTime = System.DateTime.Now;
					StartCoroutine("DestroyingCubesStopCo");
				}
			}
			destroyingCubesFrameIndex++;
			// While cubes are being destroyed, nothing below runs: no splash time, bonuses, end
			// states, play timer, hints, board init or queued births.
			return;
		}

		// Splash time
		if( _splashTime ) {
			// Splash time ticks every 20 frames, and only when no cubes move and no power splash
			// is playing. Leftover moves are converted to bullets only when InvokeAllPowerCubes
			// returns false. With 0 moves the stage is won. With 1 to 4 moves, one bullet is fired
			// per move and the moves are zeroed. With more, a batch of 2 to 4 bullets is fired per
			// tick.
			if (_splashTimeIndex % 20 == 0) {
				if (!HaveMovingCubes() && !HavePowerSplashing()) {
					// The score multiplier is reset each tick, so bullet and power-cube scores in
					// this phase are not multiplied.
					scoreFactor = 1;
					if( !InvokeAllPowerCubes() ) {
						int leftStep = 0;
						if( StageManager.GetInstance().StageMoves <= 0 ) {
							if (!HaveMovingCubes()) {
								_splashTime = false;
								GameView.GetInstance().StageVictory();
							}
						} else if( StageManager.GetInstance().StageMoves <= 4 ) {
							// clear moves needed by remote bullet
							ResetBackgroundBlockFlags();
							// For example, with 3 moves left this fires 3 bullets for 6000 points
							// and sets moves to 0. The next idle tick then reaches the victory
							// branch.
							leftStep = StageManager.GetInstance().StageMoves;
							// arrow to blast
							while( leftStep-- > 0 ) {
								int ti;
								int tj;
								// Each bullet is aimed at one cell chosen by GetARandomFruit.
								// Nothing here prevents two bullets in the same batch from
								// targeting the same cell.
								GetARandomFruit(out ti, out tj);
							    GameObject go = Instantiate( splashTimeBulletPrefab ) as GameObject;
							    go.transform.parent = _powerPanel.transform;
							    go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
								// The spawn point is the top banner's world position, shifted by
								// -SPEED_FACTOR_ACC on z. Setting world position after parenting
								// keeps that spot whatever the power panel's offset.
								go.transform.position = new Vector3( GameTopBannerView.GetInstance().transform.position.x, 
																	 GameTopBannerView.GetInstance().transform.position.y, 
																	 GameTopBannerView.GetInstance().transform.position.z - SPEED_FACTOR_ACC );
								// Only the bullets from this 1-to-4 move branch are named
								// powerTag. Those fired in the larger-batch branch keep their
								// default names.
								go.name = "powerTag";
							    SplashTimeBulletScript sc = go.GetComponent("SplashTimeBulletScript") as SplashTimeBulletScript;
								sc.SetTarget(ti, tj);
								GameView.GetInstance().AddScore(2000);
							}
							StageManager.GetInstance().StageMoves = 0;
							GameTopBannerView.GetInstance().UpdateMoves();
						} else {
							// clear moves needed by bullet
							ResetBackgroundBlockFlags();
							// Random.Range(2, 5) yields 2, 3 or 4. The draw is subtracted before
							// firing, and because this branch needs more than 4 moves, at least 1
							// move always remains. For example, 5 moves and a draw of 4 leave 1.
							leftStep = UnityEngine.Random.Range(2, 5);
							StageManager.GetInstance().StageMoves -= leftStep;
							GameTopBannerView.GetInstance().UpdateMoves();
							while( leftStep-- > 0 ) {
								int ti;
								int tj;
								GetARandomFruit(out ti, out tj);
							    GameObject go = Instantiate( splashTimeBulletPrefab ) as GameObject;
							    go.transform.parent = _powerPanel.transform;
							    go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
								go.transform.position = new Vector3( GameTopBannerView.GetInstance().transform.position.x, 
																	 GameTopBannerView.GetInstance().transform.position.y, 
																	 GameTopBannerView.GetInstance().transform.position.z - SPEED_FACTOR_ACC );
							    SplashTimeBulletScript sc = go.GetComponent("SplashTimeBulletScript") as SplashTimeBulletScript;
								sc.SetTarget(ti, tj);
								GameView.GetInstance().AddScore(2000);
							}
						}
					}
				}
			}
			// The index advances on every frame, including frames that skip the tick because
			// something is still moving. This paces ticks to every 20 frames, and the return keeps
			// all lower blocks idle.
			_splashTimeIndex++;
			return;
		}
		
		// Time bonus
		if( _timeBonus ) {
			// The time bonus converts one unit of remaining time every _timeBonusFrameGap frames,
			// so that value must be nonzero. For example, with _timeBonusStep 5 and 12 units left,
			// units 10 and 5 each award a coin, giving 2 coins. The sound plays only when the
			// frame index is also a multiple of 20.
			_timeFrameIndex++;
			if( _timeFrameIndex % _timeBonusFrameGap == 0 ) {
					if( _timeBonusValue > 0 ) {
						// The clock is drawn as if elapsed time were timeLimit minus what remains.
						// For example, timeLimit 60 with 12 units left passes 48000 of 60000 ms,
						// so the bar visibly drains.
						GameClock.GetInstance().UpdateTimeEx(timeLimit * 1000 - _timeBonusValue * 1000, timeLimit);
						if (_timeBonusValue % _timeBonusStep == 0) {
							if ( _timeFrameIndex % 20 == 0 ) {
								MusicManager.GetInstance().PlaySE(18, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
							}
							UserManager.GetInstance().AddCorns(1);
						}
						_timeBonusValue--;
					} else {
						// NotifyGameClearFinish runs once, on the first tick after the remaining
						// time reaches 0, and that same branch clears the bonus flag.
						_timeBonus = false;
						GameView.GetInstance().NotifyGameClearFinish();
					}
			}
			return;
		}

		// game over by cleared
		if( _gameClear ) {
			// The clear animation drops one cube from allCubes every other frame, in the order
			// they were added. For example, 10 cubes fall on frames 0, 2, …, 18. Only cubes
			// reached before the index passes GAME_CLEAR_FRAME_COUNTS get FallClear. The time
			// bonus then starts with its frame index at 0.
			if( _gameClearIndex % 2 == 0 && _gameClearIndex / 2 < allCubes.Count ) {
				GameObject go = allCubes[_gameClearIndex / 2] as GameObject;
				GameCube gc = go.GetComponent("GameCube") as GameCube;
				gc.FallClear();
			}
			_gameClearIndex++;
			if( _gameClearIndex > GAME_CLEAR_FRAME_COUNTS ) {
				_gameClear = false;
				_timeBonus = true;
				_timeFrameIndex = 0;
			}
			return;
		}
		
		// game over by failed
		if( _pendingGameLose ) {
			// In time mode, the loss is reported on the third frame. Otherwise a wave runs down
			// the board: from frame 6, every even frame makes one row jump, and the loss is
			// reported once the count exceeds 2 * (row + 5) + 10. For example, row 10 animates
			// rows 0 to 9 on frames 6 to 24 and reports the loss on frame 41.
			if( timeMode ) {
				_pendingFrameCount++;
				if(_pendingFrameCount > 2) {
					_pendingGameLose = false;
					GameView.GetInstance().StageLose();
				}
			}else {
				_pendingFrameCount++;
				if( _pendingFrameCount >= 6 && _pendingFrameCount % 2 == 0 ) {
					// This local row shadows the board-height field, which is why the bound below
					// uses this.row. For example, frame 12 animates row (12 - 6) / 2 = 3.
					int row = ( _pendingFrameCount - 6 ) / 2;
					if( row >= 0 && row <= this.row - 1 ) {
						for( int j = 0; j < colum; j++ ) {
							if( _cubeData[row, j] == null ) {
								continue;
							}
							GameCube gc = _cubeData[row, j].GetComponent("GameCube") as GameCube;
							gc.SniffStageJump();
						}
					}
				}
				if( _pendingFrameCount > 2 * (this.row + 5) + 10 ) {
					_pendingGameLose = false;
					GameView.GetInstance().StageLose();
				}
			}
			return;
		}
		
		// game over by vitory
		if( _pendingGameVictory	) {
			// The counter advances only on still frames, but the parity test runs every frame. The
			// dialog therefore starts on the first frame that finds _pendingFrameCount even. An
			// odd value waits for one still frame. This counter is shared with the lose sequence.
			if( !HaveMovingCubes() ) {
				_pendingFrameCount++;
			}
			if( _pendingFrameCount % 2 == 0 ) {
				_pendingGameVictory = false;
				// The flag is cleared before the coroutine starts, so ShowVictoryDialogCo is
				// started exactly once.
				StartCoroutine("ShowVictoryDialogCo");
			}
			return;
		}
		
		// pause state
		if( _gamePause ) {
			// A pause only stops what follows, which is the play timer, hints, board init and
			// queued births. Shake, deferred checks, reshuffles and scrolling above still run.
			return;
		}
		
		// gameplaying state
		if ((_gamePlaying && !_gamePause && !_timeBonus) && !_pendingGameVictory && !_gameClear && !_gamePendingV) {
			// Elapsed play time comes from wall-clock DateTime, not Time.deltaTime, so
			// Time.timeScale does not affect it.
			System.DateTime nowTime = System.DateTime.Now;
			
			// time limit
			double durationTotal;
			durationTotal = nowTime.Subtract ( _gameStartTime ).TotalMilliseconds;
			GameClock.GetInstance().UpdateTime(durationTotal, timeLimit);
			// timeLimit is in seconds and the elapsed time in milliseconds. For example, timeLimit
			// 90 fails the stage once more than 90000 ms have passed since _gameStartTime.
			if( durationTotal > timeLimit * 1000 ) {
				UnityEngine.Debug.Log("GameEngine ||||| time out");
				GamePause();
				LifeManager.GetInstance().UseLife();
				MessageWindow.GetInstance().StageFailed();
			}
			
			// auto indicate
			double pendingDuration;
			pendingDuration = nowTime.Subtract ( lastMatchTime ).TotalMilliseconds;
			// After 4 seconds without a match, and only after init has finished and no training,
			// pause or message window is open, a hint is shown. If no hint can be found and no
			// swap exists either, the board is reshuffled. Resetting lastMatchTime limits this to
			// once every 4 seconds.
			if( pendingDuration > 4000 && gameInitFinished && !MessageWindow.GetInstance().IsTrainingWindowOn() && !MessageWindow.GetInstance().IsPauseWindowShow() && !MessageWindow.GetInstance().IsMessageWindowOn() ) {
				if (!ShowHintEx())
				{
					if (!CheckIfCanSwitch())
					{
						GameReinit();
					}
				}
				lastMatchTime = nowTime;
			}
		}

		// GameInit State -----------------------------------------state start
		if( InState( 1 ) ) {
			// Board build: each frame the j loop runs colum times, and each pass handles the cell
			// at the row-major cursor and then advances it. Starting from column 0, one full row
			// is therefore placed per frame.
			if( _gameInitFrameIndex % 1 == 0 ) {
				GameObject go;
				GameCube gc;
				// type and tailCount are shared by every cell in the row. type is reassigned for
				// every cell that gets a cube, and tailCount is filled by whichever out call
				// returns true.
				int type = 0;
				int tailCount = 0;
				for( int j = 0; j < colum; j++ ) {
					// set wall
					if( !StageManager.GetInstance().BackgroundBlockWall(_gameInitIndexX, _gameInitIndexY ) && 
						!StageManager.GetInstance().BackgroundBlockBlankNoCube(_gameInitIndexX, _gameInitIndexY ) && 
						!StageManager.GetInstance().BackgroundBlankNoCubeMud1(_gameInitIndexX, _gameInitIndexY ) &&
						!StageManager.GetInstance().BackgroundBlankNoCubeMud2(_gameInitIndexX, _gameInitIndexY ) && 
						!StageManager.GetInstance().BackgroundBlankNoCubeMud3(_gameInitIndexX, _gameInitIndexY ) && 
						!StageManager.GetInstance().BackgroundBlankNoCubeMud4(_gameInitIndexX, _gameInitIndexY ) ) {
						
						// 获得随机方块
						type = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);

						// 战役关卡32收集钻石特殊生成处理
						if( StageManager.GetInstance().StageMode == 4 || StageManager.GetInstance().IsGatherDiamond() )
						{
							// In diamond-gathering stages, the top row can force a diamond type at
							// column _nextDiamondPos when GetStageKeyNum is 0 or less. The diamond
							// counters change only when the type is actually forced. A random roll
							// that already produced that type leaves them untouched.
							if( _gameInitIndexX == StageManager.GetInstance().GetToppestRow() && 
							    StageManager.GetInstance().GetStageKeyNum() <= 0 &&
							    _gameInitIndexY == _nextDiamondPos &&
							    type != 64
							  )
							{
								UnityEngine.Debug.Log("===== Generate a diamond on first row!");
								type = 64;
								_currentDiamondNum++;
								_leftDiamondNum--;
							}
						}


						// training stage 1 type
						if( UserManager.GetInstance().Stage == 1 && !MessageWindow.GetInstance().IsStageTrained(1) ) {
							// Until a training stage is marked trained, its fixed layout array
							// replaces the random and diamond choice for every cell. Layout
							// markers tested later still override it, and the array must cover
							// every cell index.
							type = stage1[_gameInitIndexX, _gameInitIndexY];
						}
						
						// training stage 2 type
						if( UserManager.GetInstance().Stage == 2 && !MessageWindow.GetInstance().IsStageTrained(2) ) {
							type = stage2[_gameInitIndexX, _gameInitIndexY];
						}

						// training stage 81 type
						if( UserManager.GetInstance().Stage == 81 && !MessageWindow.GetInstance().IsStageTrained(81) ) {
							type = stage81[_gameInitIndexX, _gameInitIndexY];
						}

						// cloud wall real one
						if( StageManager.GetInstance().BackgroundCloudWall1(_gameInitIndexX, _gameInitIndexY ) || 
							StageManager.GetInstance().BackgroundCloudWall1Mud1(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundCloudWall1Mud2(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundCloudWall1Mud3(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundCloudWall1Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							// A cloud wall sets its type and rewrites its background marker to the
							// matching mud level, or to blank. Every later marker test for this
							// cell in this iteration reads the rewritten value, so the wall is not
							// picked up again by another branch.
							type = 96;
							if( StageManager.GetInstance().BackgroundCloudWall1Mud1(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundCloudWall1Mud2(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundCloudWall1Mud3(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundCloudWall1Mud4(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							}
						}

						// cloud wall real one
						if( StageManager.GetInstance().BackgroundCloudWall2(_gameInitIndexX, _gameInitIndexY ) || 
							StageManager.GetInstance().BackgroundCloudWall2Mud1(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundCloudWall2Mud2(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundCloudWall2Mud3(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundCloudWall2Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							// This is the same type-and-rewrite pattern as the first cloud wall
							// family, with its own type value. A mud suffix keeps that mud level
							// on the cell.
							type = 97;
							if( StageManager.GetInstance().BackgroundCloudWall2Mud1(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundCloudWall2Mud2(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundCloudWall2Mud3(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundCloudWall2Mud4(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							}
							
						}

						// cloud wall real one
						if( StageManager.GetInstance().BackgroundCloudWall3(_gameInitIndexX, _gameInitIndexY ) || 
							StageManager.GetInstance().BackgroundCloudWall3Mud1(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundCloudWall3Mud2(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundCloudWall3Mud3(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundCloudWall3Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							// This is the third cloud wall family, handled in the same way as the
							// two above.
							type = 98;
							if( StageManager.GetInstance().BackgroundCloudWall3Mud1(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundCloudWall3Mud2(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundCloudWall3Mud3(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundCloudWall3Mud4(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							}
						}

						// mushroom 1
						if( StageManager.GetInstance().BackgroundMushroom1(_gameInitIndexX, _gameInitIndexY ) || 
							StageManager.GetInstance().BackgroundBlankMushroom1Mud1(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom1Mud2(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom1Mud3(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom1Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							// The five mushroom families follow the cloud wall pattern, setting
							// types 8 to 12 and rewriting the marker to its mud level or to blank.
							type = 8;
							if( StageManager.GetInstance().BackgroundBlankMushroom1Mud1(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom1Mud2(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom1Mud3(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom1Mud4(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							}
						}

						// mushroom 2
						if( StageManager.GetInstance().BackgroundMushroom2(_gameInitIndexX, _gameInitIndexY ) || 
							StageManager.GetInstance().BackgroundBlankMushroom2Mud1(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom2Mud2(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom2Mud3(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom2Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							type = 9;
							if( StageManager.GetInstance().BackgroundBlankMushroom2Mud1(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom2Mud2(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom2Mud3(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom2Mud4(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							}
						}

						// mushroom 3
						if( StageManager.GetInstance().BackgroundMushroom3(_gameInitIndexX, _gameInitIndexY ) || 
							StageManager.GetInstance().BackgroundBlankMushroom3Mud1(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom3Mud2(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom3Mud3(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom3Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							type = 10;
							if( StageManager.GetInstance().BackgroundBlankMushroom3Mud1(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom3Mud2(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom3Mud3(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom3Mud4(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							}
						}

						// mushroom 4
						if( StageManager.GetInstance().BackgroundMushroom4(_gameInitIndexX, _gameInitIndexY ) || 
							StageManager.GetInstance().BackgroundBlankMushroom4Mud1(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom4Mud2(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom4Mud3(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom4Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							type = 11;
							if( StageManager.GetInstance().BackgroundBlankMushroom4Mud1(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom4Mud2(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom4Mud3(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom4Mud4(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							}
						}

						// mushroom 5
						if( StageManager.GetInstance().BackgroundMushroom5(_gameInitIndexX, _gameInitIndexY ) || 
							StageManager.GetInstance().BackgroundBlankMushroom5Mud1(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom5Mud2(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom5Mud3(_gameInitIndexX, _gameInitIndexY ) ||
							StageManager.GetInstance().BackgroundBlankMushroom5Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							type = 12;
							if( StageManager.GetInstance().BackgroundBlankMushroom5Mud1(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom5Mud2(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom5Mud3(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
							}
							else if(  StageManager.GetInstance().BackgroundBlankMushroom5Mud4(_gameInitIndexX, _gameInitIndexY ) )
							{
								StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
							}
							else
							{
								StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							}
						}					

						// stage lottery 1
						if( StageManager.GetInstance().BackgroundFlower1(_gameInitIndexX, _gameInitIndexY ) ) {
							// The single-marker lottery cells set their type and clear the marker
							// at once, because nothing later reads them.
							type = 36;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundPumpkin1(_gameInitIndexX, _gameInitIndexY ) ) {						
							type = 60;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundPumpkin2(_gameInitIndexX, _gameInitIndexY ) ) {						
							type = 61;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundPumpkin3(_gameInitIndexX, _gameInitIndexY ) ) {						
							type = 62;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundPumpkin4(_gameInitIndexX, _gameInitIndexY ) ) {						
							type = 63;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						
						// key
						if( StageManager.GetInstance().BackgroundKey(_gameInitIndexX, _gameInitIndexY ) ) {
							// A plain key marker sets the diamond type, raises the current diamond
							// count and lowers the number left, then clears its marker.
							type = 64;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							GetInstance().CurrentDiamondNum += 1;
							_leftDiamondNum--;
							UnityEngine.Debug.Log("BACKGROUND_KEY ++");
						}
						// key with cloud
						if( StageManager.GetInstance().BackgroundKeyCloudChain1(_gameInitIndexX, _gameInitIndexY) ||												  
						    StageManager.GetInstance().BackgroundKeyCloudChain2(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain3(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(_gameInitIndexX, _gameInitIndexY) ||						    
						    StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(_gameInitIndexX, _gameInitIndexY) ||						    
						    StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(_gameInitIndexX, _gameInitIndexY)) {
							// Key-in-cloud markers are deliberately left in place here. The
							// cloud-chain branches further down read them again to enable the
							// cloud and set any mud level, and they clear the marker there.
							type = 64;
							GetInstance().CurrentDiamondNum += 1;
							_leftDiamondNum--;
							UnityEngine.Debug.Log("BACKGROUND_KEY ++");
						}
						
						// recovery
						if( StageManager.GetInstance().BackgroundHoneyPot1(_gameInitIndexX, _gameInitIndexY ) ) {
							// The honey pot markers set their types and clear at once.
							type = 87;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundHoneyPot2(_gameInitIndexX, _gameInitIndexY ) ) {
							type = 88;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundHoneyPot3(_gameInitIndexX, _gameInitIndexY ) ) {
							type = 89;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
		
						// enemy 3
						if( StageManager.GetInstance().BackgroundBlockEnemy3(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy3Mud1(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy3Mud2(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy3Mud3(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy3Mud4(_gameInitIndexX, _gameInitIndexY) ) {
							// The enemy markers set only the type here. Their mud variants are
							// rewritten further down, in the enemy mud section.
							type = 26;
						}

						// chain lock key
						if( StageManager.GetInstance().BackgroundChainKey(_gameInitIndexX, _gameInitIndexY) ) {
							type = 867;
						}

						// enemy 2
						if( StageManager.GetInstance().BackgroundBlockEnemy2(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy2Mud1(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy2Mud2(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy2Mud3(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy2Mud4(_gameInitIndexX, _gameInitIndexY) ) {
							// Enemy 2's type value is the constant PENDING_CHECK_FRAME_GAP, so
							// changing that frame gap also changes the type given to these cells.
							type = PENDING_CHECK_FRAME_GAP;
						}
						
						// enemy 1
						if( StageManager.GetInstance().BackgroundBlockEnemy1(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy1Mud1(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy1Mud2(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy1Mud3(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundEnemy1Mud4(_gameInitIndexX, _gameInitIndexY) ) {
							type = 24;
						}

						// bomb 1
						if( StageManager.GetInstance().BackgroundBomb1(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						StageManager.GetInstance().BackgroundBomb1Chain1(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						StageManager.GetInstance().BackgroundBomb1Chain2(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						StageManager.GetInstance().BackgroundBomb1Chain3(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						StageManager.GetInstance().BackgroundBomb1Chain4(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						StageManager.GetInstance().BackgroundBomb1Chain5(_gameInitIndexX, _gameInitIndexY, out tailCount)
						) {
							// Because of short-circuit ||, tailCount comes from the first bomb
							// marker test that returns true. The stage-wide counter base is
							// overwritten by every bomb cell of this kind, so it ends up holding
							// the last one built. The markers stay in place so that the counter
							// and chain sections below can read them.
							type = 111;
							_stageBomb1Flag = true;
							_stageBomb1CounterBase = tailCount;
						}

						// bomb 2
						if( StageManager.GetInstance().BackgroundBomb2(_gameInitIndexX, _gameInitIndexY, out tailCount)
						|| StageManager.GetInstance().BackgroundBomb2Chain1(_gameInitIndexX, _gameInitIndexY, out tailCount)
						|| StageManager.GetInstance().BackgroundBomb2Chain2(_gameInitIndexX, _gameInitIndexY, out tailCount)
						|| StageManager.GetInstance().BackgroundBomb2Chain3(_gameInitIndexX, _gameInitIndexY, out tailCount)
						|| StageManager.GetInstance().BackgroundBomb2Chain4(_gameInitIndexX, _gameInitIndexY, out tailCount)
						|| StageManager.GetInstance().BackgroundBomb2Chain5(_gameInitIndexX, _gameInitIndexY, out tailCount) 
						) {
							// Bomb 2 repeats the bomb 1 pattern with its own type, flag and
							// counter base.
							type = 136;
							_stageBomb2Flag = true;
							_stageBomb2CounterBase = tailCount;
						}

						// bomb 3
						if( StageManager.GetInstance().BackgroundBomb3(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb3Chain1(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb3Chain2(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb3Chain3(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb3Chain4(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb3Chain5(_gameInitIndexX, _gameInitIndexY, out tailCount) 
						  ) {
							// Bomb 3 follows the same pattern.
							type = 161;
							_stageBomb3Flag = true;
							_stageBomb3CounterBase = tailCount;
						}					
						
						// bomb 5
						if( StageManager.GetInstance().BackgroundBomb5(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb5Chain1(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb5Chain2(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb5Chain3(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb5Chain4(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb5Chain5(_gameInitIndexX, _gameInitIndexY, out tailCount) 
						  ) {
							// Bomb 5 follows the same pattern. Each bomb family keeps its own flag
							// and counter base.
							type = 186;
							_stageBomb5Flag = true;
							_stageBomb5CounterBase = tailCount;
						}
						
						// blank fruit bug
						if( StageManager.GetInstance().BackgroundBlankFruitBug(_gameInitIndexX, _gameInitIndexY) ) {
							// A blank BackgroundBlankFruitBug marker is cleared at once. The
							// BackgroundBugChain markers below are kept, because the chain section
							// reads them to enable a chain of matching strength.
							type = 27;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						
						// bug with chain
						if( StageManager.GetInstance().BackgroundBugChain1(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundBugChain2(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundBugChain3(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundBugChain4(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundBugChain5(_gameInitIndexX, _gameInitIndexY)) {
							type = 27;
						}

						// bug mud
						if( StageManager.GetInstance().BackgroundBugMud1(_gameInitIndexX, _gameInitIndexY)) {
							// The four BackgroundBugMud markers each set the same type and turn
							// the cell's marker into the matching mud level.
							type = 27;
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundBugMud2(_gameInitIndexX, _gameInitIndexY)) {
							type = 27;
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundBugMud3(_gameInitIndexX, _gameInitIndexY)) {
							type = 27;
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundBugMud4(_gameInitIndexX, _gameInitIndexY)) {
							type = 27;
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}						
					
						// 填充  background block
						// foam, spot
						if( StageManager.GetInstance().IsGatherBird() && type == 4 ) {
							// This remap runs after every earlier override, so only cells still
							// holding type 4 at this point become the gather start type.
							type = StageManager.GetInstance().GetGatherBirtStartType();
						}
						
						if( StageManager.GetInstance().BackgroundFoamBlocksAll(_gameInitIndexX, _gameInitIndexY ) || 
						    StageManager.GetInstance().BackgroundWasher(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundSoap(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundCandyBox(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundCandyPot(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundBall(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundBallSpot(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundPiggy(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundUFO(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundHat(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundWindmill(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundEggy(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundEggyPot(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundBowlingAll(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundFire1(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundFire2(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundFire3(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundFire4(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundTwoLight(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundSailBoat(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundDarts(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundCrossBow(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundCrossBowReady(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundCarriage(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundSpreadIceSource(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundIceHeart1(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundIceHeart2(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundIceHeart3(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundAX(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundDriftingBottle(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundSnowMonster1(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundSnowMonster2(_gameInitIndexX, _gameInitIndexY ) ||
						    StageManager.GetInstance().BackgroundSnowMonster3(_gameInitIndexX, _gameInitIndexY )
						    ) {
							// For this long list of block markers, the type comes straight from
							// the layout's block type, and the marker is cleared so that nothing
							// later treats the cell as a block again.
							type = StageManager.GetInstance().GetBackgroundBlockType(_gameInitIndexX, _gameInitIndexY);
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
				
						// windmill 5
						if( StageManager.GetInstance().BackgroundWindmill5(_gameInitIndexX, _gameInitIndexY) ) {
							// The windmill-5 marker is kept here, because the section after the
							// cube is created reads it again to set WindmillSecNum.
							type = 759;
						}

						// pan, bear
						if( StageManager.GetInstance().BackgroundPanAll(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundBearAll(_gameInitIndexX, _gameInitIndexY)	)
						{
							// Pan and bear cells take their layout block type, with 777, 778 and
							// 779 all mapped to 773. Their markers stay in place so the top, right
							// and top-right tests below can link the cube to its base.
							type = StageManager.GetInstance().GetBackgroundBlockType(_gameInitIndexX, _gameInitIndexY);
							if( type == 777 || type == 778 || type == 779 ) {
								type = 773;
							}
						}
					
						// cube 6 
						if( StageManager.GetInstance().BackgroundCube6Chain1(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundCube6Chain2(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundCube6Chain3(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundCube6Chain4(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundCube6Chain5(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundCube6CloudChain1(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundCube6CloudChain2(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundCube6CloudChain3(_gameInitIndexX, _gameInitIndexY) 
						) {
							// Cube-6 chain markers force type 6. They stay in place so the cube-6
							// chain section below can enable the chain level.
							type = 6;
						}
						
						// create new GameObject
						go = Instantiate( cubePrefab ) as GameObject;
						go.transform.parent = _gamePanel.transform;
						go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						go.transform.localPosition = GetCubePosition(_gameInitIndexX, _gameInitIndexY);
						gc = go.GetComponent("GameCube") as GameCube;
						
						// pan pan pan
						if( StageManager.GetInstance().BackgroundPanTop(_gameInitIndexX, _gameInitIndexY) ||
							StageManager.GetInstance().BackgroundBearTop(_gameInitIndexX, _gameInitIndexY) ) {
							// Pan and bear parts are linked to a base cube at (X-1, Y) for top,
							// (X, Y-1) for right and (X-1, Y-1) for top-right. Those cells come
							// earlier in the row-major build, so they are placed before this one.
							// These markers must not appear in row 0 or column 0.
							gc.PanBaseCube = cubesScriptReflection[0 + _gameInitIndexX-1, _gameInitIndexY];
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);							
						}
						if( StageManager.GetInstance().BackgroundPanRight(_gameInitIndexX, _gameInitIndexY) ||
							StageManager.GetInstance().BackgroundBearRight(_gameInitIndexX, _gameInitIndexY) ) {
							gc.PanBaseCube = cubesScriptReflection[0 + _gameInitIndexX, _gameInitIndexY-1];
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);							
						}
						if( StageManager.GetInstance().BackgroundPanTopRight(_gameInitIndexX, _gameInitIndexY) ||
						    StageManager.GetInstance().BackgroundBearTopRight(_gameInitIndexX, _gameInitIndexY) ) {
							gc.PanBaseCube = cubesScriptReflection[0 + _gameInitIndexX-1, _gameInitIndexY-1];
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);							
						}
						if( StageManager.GetInstance().BackgroundPan(_gameInitIndexX, _gameInitIndexY) ) {
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);							
						}
						if( StageManager.GetInstance().BackgroundBear(_gameInitIndexX, _gameInitIndexY) ) {
							// Bear max levels are 10, 20, GAME_REINIT_FRAME_COUNT and 40. Changing
							// that reshuffle frame constant therefore changes the third bear's
							// level.
							gc.BearMaxLevel = 10;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);							
						}
						if( StageManager.GetInstance().BackgroundBear20(_gameInitIndexX, _gameInitIndexY) ) {
							gc.BearMaxLevel = 20;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);							
						}
						if( StageManager.GetInstance().BackgroundBear30(_gameInitIndexX, _gameInitIndexY) ) {
							gc.BearMaxLevel = GAME_REINIT_FRAME_COUNT;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);							
						}
						if( StageManager.GetInstance().BackgroundBear40(_gameInitIndexX, _gameInitIndexY) ) {
							gc.BearMaxLevel = 40;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);							
						}

						// windmill 5
						if( StageManager.GetInstance().BackgroundWindmill5(_gameInitIndexX, _gameInitIndexY) ) {
							gc.WindmillSecNum = 5;
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);							
						}
						
						// set player rescue target fruit
						if( StageManager.GetInstance().BackgroundBlockBlankTrappedFruit(_gameInitIndexX, _gameInitIndexY) ) {
							// The first trapped cube becomes rescue target 1 with credit 1, and
							// any later one takes slot 2 with credit 2. The stored type is read
							// before the gather-start remap, so _trappedFruit1Type can differ from
							// the type the cube finally gets.
							gc.TrappedType = 1;
							gc.Trapped = true;
							if( _trappedFruit1 == null ) {
								_trappedFruit1 = go;
								_trappedFruit1Type = type;
								gc.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
							}else {
								_trappedFruit2 = go;
								_trappedFruit2Type = type;
								gc.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
							}
							gc.TrappedCredit = 0;
							if( type == StageManager.GetInstance().GetGatherBirtStartType() )
							{
								type = 1;
							}
						} else if( StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(_gameInitIndexX, _gameInitIndexY) ) {
							// Trapped-in-mud cubes follow the same slot rules, using trap kind 2
							// instead of 1.
							gc.TrappedType = 2;
							gc.Trapped = true;
							if( _trappedFruit1 == null ) {
								_trappedFruit1 = go;
								_trappedFruit1Type = type;
								gc.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
							}else {
								_trappedFruit2 = go;
								_trappedFruit2Type = type;
								gc.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
							}
							gc.TrappedCredit = 0;
							if( type == StageManager.GetInstance().GetGatherBirtStartType() )
							{
								type = 1;
							}
						}
						
						// init
						gc.SetGameCoordinate(_gameInitIndexX, _gameInitIndexY);
						gc.StartMove(1.0f);
						gc.SetCubeType(type);
						
						// Only the first matching branch of this else-if chain applies. It picks
						// one chain level, a case, a chain lock, a black hole, honey, a spider, a
						// net or one cloud level.
						if( StageManager.GetInstance().BackgroundBlockChain1(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundBugChain1(_gameInitIndexX, _gameInitIndexY) 
						) {
							gc.EnableChain1();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundBlockChain2(_gameInitIndexX, _gameInitIndexY) ||
							StageManager.GetInstance().BackgroundBugChain2(_gameInitIndexX, _gameInitIndexY) 
						) {
							gc.EnableChain2();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundBlockChain3(_gameInitIndexX, _gameInitIndexY) ||
							StageManager.GetInstance().BackgroundBugChain3(_gameInitIndexX, _gameInitIndexY) 
						) {
							gc.EnableChain3();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundBlockChain4(_gameInitIndexX, _gameInitIndexY) ||
							StageManager.GetInstance().BackgroundBugChain4(_gameInitIndexX, _gameInitIndexY) 
						) {
							gc.EnableChain4();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundBlockChain5(_gameInitIndexX, _gameInitIndexY) ||
							StageManager.GetInstance().BackgroundBugChain5(_gameInitIndexX, _gameInitIndexY) 
						) {
							gc.EnableChain5();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundCase(_gameInitIndexX, _gameInitIndexY) ) {
							int ctype;
							int cctype;
							int ccounter;
							// The case's type, content type and counter come back through out
							// parameters. Note that EnableCase takes them in a different order.
							StageManager.GetInstance().GetBackgroundCaseTypeAndNum(_gameInitIndexX, _gameInitIndexY, out ctype, out cctype, out ccounter);
							gc.EnableCase(ctype, ccounter, cctype);
						}
						else if( StageManager.GetInstance().BackgroundChainLock(_gameInitIndexX, _gameInitIndexY) ) {							
							gc.EnableChainLock();
							// A chain-locked cube may not keep the gather start type. The type is
							// redrawn until it differs and then applied again, and the loop ends
							// only when GenerateRandomType returns another type.
							if( StageManager.GetInstance().IsGatherBird() && type == StageManager.GetInstance().GetGatherBirtStartType() )
							{
								while( type == StageManager.GetInstance().GetGatherBirtStartType() )
								{
									type = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);
								}
								gc.SetCubeType(type);
							}
						}
						else if( StageManager.GetInstance().BackgroundBlackHole1(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableBlackHole(1);
						}
						else if( StageManager.GetInstance().BackgroundBlackHole2(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableBlackHole(2);
						}
						else if( StageManager.GetInstance().BackgroundBlackHole3(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableBlackHole(3);
						}
						else if( StageManager.GetInstance().BackgroundBlackHole4(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableBlackHole(4);
						}
						else if( StageManager.GetInstance().BackgroundBlackHole5(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableBlackHole(5);
						}
						else if( StageManager.GetInstance().BackgroundBlackHole6(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableBlackHole(6);
						}
						else if( StageManager.GetInstance().BackgroundBlackHole7(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableBlackHole(7);
						}
						else if( StageManager.GetInstance().BackgroundBlackHole8(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableBlackHole(8);
						}
						else if( StageManager.GetInstance().BackgroundBlackHole9(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableBlackHole(9);
						}
						else if( StageManager.GetInstance().BackgroundHoney(_gameInitIndexX, _gameInitIndexY) ) {							
							gc.EnableChainHoney();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundSpider(_gameInitIndexX, _gameInitIndexY) ) {							
							gc.EnableChainSpider(0);
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundSpiderNet(_gameInitIndexX, _gameInitIndexY) ) {							
							gc.EnableChainSpiderNet();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundCloudChain1(_gameInitIndexX, _gameInitIndexY) ||
						StageManager.GetInstance().BackgroundKeyCloudChain1(_gameInitIndexX, _gameInitIndexY) 
						) {
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundCloudChain2(_gameInitIndexX, _gameInitIndexY) ||
									StageManager.GetInstance().BackgroundKeyCloudChain2(_gameInitIndexX, _gameInitIndexY) 
						) {
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						else if( StageManager.GetInstance().BackgroundCloudChain3(_gameInitIndexX, _gameInitIndexY) ||
									StageManager.GetInstance().BackgroundKeyCloudChain3(_gameInitIndexX, _gameInitIndexY) 
						) {
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						// The cube-6 chain and cloud markers are applied by independent ifs after
						// the else-if chain above. Here they are cleared at last.
						if( StageManager.GetInstance().BackgroundCube6Chain1(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableChain1();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundCube6Chain2(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableChain2();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundCube6Chain3(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableChain3();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundCube6Chain4(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableChain4();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundCube6Chain5(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableChain5();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundCube6CloudChain1(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundCube6CloudChain2(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundCube6CloudChain3(_gameInitIndexX, _gameInitIndexY) ) {
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						
						// mud
						if( StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain1Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain1Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain1Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain1Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud1();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain2Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain2Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain2Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain2Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud2();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain3Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain3Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain3Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}
						if( StageManager.GetInstance().BackgroundCloudChain3Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChainCloud3();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
						
						// mud 
						if( StageManager.GetInstance().BackgroundChain1Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain1();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain1Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain1();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain1Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain1();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain1Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain1();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
						
						if( StageManager.GetInstance().BackgroundChain2Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain2();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain2Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain2();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain2Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain2();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain2Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain2();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
												
						if( StageManager.GetInstance().BackgroundChain3Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain3();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain3Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain3();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain3Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain3();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain3Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain3();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
						
						if( StageManager.GetInstance().BackgroundChain4Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain4();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain4Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain4();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain4Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain4();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain4Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain4();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}
						
						if( StageManager.GetInstance().BackgroundChain5Mud1(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain5();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain5Mud2(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain5();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain5Mud3(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain5();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY );
						}						
						if( StageManager.GetInstance().BackgroundChain5Mud4(_gameInitIndexX, _gameInitIndexY ) )
						{
							gc.EnableChain5();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY );
						}


						// bomb 1
						if( StageManager.GetInstance().BackgroundBomb1(_gameInitIndexX, _gameInitIndexY, out tailCount)) {
							gc.SetBombCounter(tailCount);
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}

						// bomb 2
						if( StageManager.GetInstance().BackgroundBomb2(_gameInitIndexX, _gameInitIndexY, out tailCount)) {
							gc.SetBombCounter(tailCount);
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}

						// bomb 3
						if( StageManager.GetInstance().BackgroundBomb3(_gameInitIndexX, _gameInitIndexY, out tailCount)) {
							gc.SetBombCounter(tailCount);
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}							
						
						// bomb 5
						if( StageManager.GetInstance().BackgroundBomb5(_gameInitIndexX, _gameInitIndexY, out tailCount)) {
							gc.SetBombCounter(tailCount);
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						
						// musk related
						if( StageManager.GetInstance().BackgroundSpreadIce(_gameInitIndexX, _gameInitIndexY ) ) {
							// The musk markers enable their musk on the cube. Plain ones clear the
							// marker, and those in the next section keep the mud level.
							gc.EnableMuskSpreadIce();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						// musk related
						if( StageManager.GetInstance().BackgroundMusk1(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk1();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk2(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk2();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk3(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk3();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundDMusk(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableDMusk();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						
						// musk mud
						if( StageManager.GetInstance().BackgroundMusk1Mud1(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk1();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundMusk1Mud2(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk1();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk1Mud3(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk1();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk1Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk1();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}						
						
						if( StageManager.GetInstance().BackgroundMusk2Mud1(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk2();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk2Mud2(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk2();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk2Mud3(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk2();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk2Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk2();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}						
						
						if( StageManager.GetInstance().BackgroundMusk3Mud1(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk3();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk3Mud2(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk3();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk3Mud3(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk3();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundMusk3Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableMusk3();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}						
						
						if( StageManager.GetInstance().BackgroundDMuskMud1(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableDMusk();
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if( StageManager.GetInstance().BackgroundDMuskMud2(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableDMusk();
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundDMuskMud3(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableDMusk();
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundDMuskMud4(_gameInitIndexX, _gameInitIndexY ) ) {
							gc.EnableDMusk();
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}

						// enemy mud												
						if( StageManager.GetInstance().BackgroundEnemy1Mud1(_gameInitIndexX, _gameInitIndexY ) ||
								StageManager.GetInstance().BackgroundEnemy2Mud1(_gameInitIndexX, _gameInitIndexY ) ||
								StageManager.GetInstance().BackgroundEnemy3Mud1(_gameInitIndexX, _gameInitIndexY ) ) {
							// Enemy types were set earlier. Here only the enemy mud markers are
							// rewritten to their plain mud level.
							StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundEnemy1Mud2(_gameInitIndexX, _gameInitIndexY ) ||
								StageManager.GetInstance().BackgroundEnemy2Mud2(_gameInitIndexX, _gameInitIndexY ) ||
								StageManager.GetInstance().BackgroundEnemy3Mud2(_gameInitIndexX, _gameInitIndexY ) ) {
							StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundEnemy1Mud3(_gameInitIndexX, _gameInitIndexY ) ||
								StageManager.GetInstance().BackgroundEnemy2Mud3(_gameInitIndexX, _gameInitIndexY ) ||
								StageManager.GetInstance().BackgroundEnemy3Mud3(_gameInitIndexX, _gameInitIndexY ) ) {
							StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundEnemy1Mud4(_gameInitIndexX, _gameInitIndexY ) ||
								StageManager.GetInstance().BackgroundEnemy2Mud4(_gameInitIndexX, _gameInitIndexY ) ||
								StageManager.GetInstance().BackgroundEnemy3Mud4(_gameInitIndexX, _gameInitIndexY ) ) {
							StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}						

						// bomb 1 2 3 5 chain
						if( StageManager.GetInstance().BackgroundBomb1Chain1(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb2Chain1(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb3Chain1(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						    StageManager.GetInstance().BackgroundBomb5Chain1(_gameInitIndexX, _gameInitIndexY, out tailCount)	) {
							// Bomb-with-chain markers are read again for their count, enable the
							// chain level named in the marker and are then cleared.
							gc.SetBombCounter(tailCount);
							gc.EnableChain1();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundBomb1Chain2(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb2Chain2(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb3Chain2(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb5Chain2(_gameInitIndexX, _gameInitIndexY, out tailCount)	) {
							gc.SetBombCounter(tailCount);
							gc.EnableChain2();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundBomb1Chain3(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb2Chain3(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb3Chain3(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb5Chain3(_gameInitIndexX, _gameInitIndexY, out tailCount)	) {
							gc.SetBombCounter(tailCount);
							gc.EnableChain3();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundBomb1Chain4(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb2Chain4(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb3Chain4(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb5Chain4(_gameInitIndexX, _gameInitIndexY, out tailCount)	) {
							gc.SetBombCounter(tailCount);
							gc.EnableChain4();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}						
						if( StageManager.GetInstance().BackgroundBomb1Chain5(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb2Chain5(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb3Chain5(_gameInitIndexX, _gameInitIndexY, out tailCount) ||
						     StageManager.GetInstance().BackgroundBomb5Chain5(_gameInitIndexX, _gameInitIndexY, out tailCount)	) {
							gc.SetBombCounter(tailCount);
							gc.EnableChain5();
							StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						
						// make training fruit
						if( UserManager.GetInstance().Stage == 7 && !MessageWindow.GetInstance().IsStageTrained(7) ) {
							// Until stage 7 is trained, cells (2, 3) and (2, 4) become power cubes
							// 2 and 1, on top of whatever type they were given.
							if( _gameInitIndexX == 2 && _gameInitIndexY == 3 ) {
								gc.ChangeToPowerCube(2);
							}
							if( _gameInitIndexX == 2 && _gameInitIndexY == 4 ) {
								gc.ChangeToPowerCube(1);
							}
						}
						
						// allCubes keeps the row-major build order, which is the order in which
						// the clear animation drops cubes.
						allCubes.Add(go);
						
						// notify
						NotifyCubeBirth( go, type, _gameInitIndexX, _gameInitIndexY );
						
					} else if( StageManager.GetInstance().BackgroundBlockBlankNoCube(_gameInitIndexX, _gameInitIndexY ) || 
						StageManager.GetInstance().BackgroundBlankNoCubeMud1(_gameInitIndexX, _gameInitIndexY ) ||
						StageManager.GetInstance().BackgroundBlankNoCubeMud2(_gameInitIndexX, _gameInitIndexY ) ||
						StageManager.GetInstance().BackgroundBlankNoCubeMud3(_gameInitIndexX, _gameInitIndexY ) ||
						StageManager.GetInstance().BackgroundBlankNoCubeMud4(_gameInitIndexX, _gameInitIndexY ) ) {
						// No-cube blank cells get data 0 and no object. Wall cells match neither
						// branch and are left untouched.
						_data[_gameInitIndexX, _gameInitIndexY] = 0;
					}
					
					// The row-major cursor moves to the next column, wrapping to column 0 of the
					// next row.
					_gameInitIndexY++;
					if( _gameInitIndexY >= colum ) {
						_gameInitIndexY = 0;
						_gameInitIndexX++;
					}
					
					// Completion fires on the pass that moves past the last row. Starting each row
					// at column 0 makes this the loop's last pass, so no cell past the board is
					// read. State 2 then stops further building.
					if( _gameInitIndexX >= row ) {
						ToState(2);
						UpdateGameFrameColors();
						// show headbar after all generated
						GameTopBannerView.GetInstance().ShowWindow();
						GamePostInit();
						UpdateAllCubesPowerTips();
					}
				}
			}
			// This index counts only frames spent in init state 1.
			_gameInitFrameIndex++;
		}	// GameInit State   --------------------state end
		
		// birth status begin
		if( birthQueue != null && birthQueue.Count > 0 ) {
			// At most one queued birth is handled per frame, in queue order, and each one writes a
			// debug log line.
			Debug.Log("birthQueueIndex=" + birthQueueIndex);
			birthQueueIndex++;
			if(birthQueueIndex % 1 == 0) {
				birthOneCubeDo ( (int)birthQueue.Dequeue() );
			}
		}
    }
}
