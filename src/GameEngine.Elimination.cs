/*
 * Handles board input and cube clearing for the game engine's partial class. Presses and clicks
 * pass a chain of state gates before the pressed cell is recorded. To clear a group,
 * CheckCanEliminate flood-marks same-type neighbours through GameCube.Focus. DoElimination then
 * picks a power type from the group size and the player's stage, and removes the marked cubes one
 * per DoEliminationOneCube call. Focus is the shared state between marking and removal: stale
 * flags make later floods stop at those cubes, so ClearSelection must reset them. The remaining
 * helpers test cells against _cubeData, _data and the reflection arrays, swap two cubes, and route
 * Escape to the topmost open screen.
 */
using System;
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Only stage mode 9 shows the label. Placement comes from _lastDragX/_lastDragY, not from the
	/// x and y arguments.
	/// </summary>
	void ShowFruitNumDragged(float x, float y)
	{
		if (StageManager.GetInstance().StageMode != 9)
			return;

		Vector3 startP = GetCubePosition(_lastDragX, _lastDragY);
		int num = GetFruitNumDraggedSelected();
		// A count of zero or less hides both the label and its background instead of showing a
		// zero count.
		if (num <= 0)
		{
			HideFruitNumDragged();
			return;
		}
		
		_fruitsNumDraggedLabel.alpha = 1f;
		_fruitNumDraggedBgSprite.alpha = 1f;
		// The text is the selected count, a slash, then StageManager's colour-sequence value at
		// ColorSeqCount. For example, 3 selected gives "3/" followed by that value.
		_fruitsNumDraggedLabel.text = num.ToString() + "/" + StageManager.GetInstance().GetColorSeq(StageManager.GetInstance().ColorSeqCount);

		// On row row - 1 the label and background sit half a tile below the cube centre; on every
		// other row they sit half a tile above. Both take the label's z, so they share one depth.
		if (_lastDragX == row - 1)
		{
			_fruitsNumDraggedLabel.transform.localPosition = new Vector3(startP.x, startP.y - tileHeight / 2, _fruitsNumDraggedLabel.transform.localPosition.z);
			_fruitNumDraggedBgSprite.transform.localPosition = new Vector3(startP.x, startP.y - tileHeight / 2, _fruitsNumDraggedLabel.transform.localPosition.z);
		}
		else
		{
			_fruitsNumDraggedLabel.transform.localPosition = new Vector3(startP.x, startP.y + tileHeight / 2, _fruitsNumDraggedLabel.transform.localPosition.z);
			_fruitNumDraggedBgSprite.transform.localPosition = new Vector3(startP.x, startP.y + tileHeight / 2, _fruitsNumDraggedLabel.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Hiding is done through alpha, not by deactivating objects, so ShowFruitNumDragged can bring
	/// them back just by setting alpha to 1.
	/// </summary>
	void HideFruitNumDragged()
	{
		_fruitsNumDraggedLabel.alpha = 0f;
		_fruitNumDraggedBgSprite.alpha = 0f;
	}

	/// <summary>
	/// Escape acts on key-up only after a key-down was seen, and the flag is cleared at once. OnGUI
	/// can run several times in one frame, so this keeps one press from firing twice.
	/// </summary>
	void OnGUI()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			escPressed = true;
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (escPressed)
			{
				escPressed = false;

				// The order sets priority: an open message window closes first, then the stage
				// view, and only then does the current view decide.
				if (MessageWindow.GetInstance().IsMessageWindowOn())
				{
					if (SettingManager.GetInstance().IsSEEnable())
						MusicManager.GetInstance().PlayButtonClickSound();
					MessageWindow.GetInstance().Hide();
					return;
				}
				
				if (MainView.GetInstance().IsStageViewShow())
				{
					if (SettingManager.GetInstance().IsSEEnable())
						MusicManager.GetInstance().PlayButtonClickSound();
					MainView.GetInstance().HideStageView();
					return;
				}

				// View 2 opens the pause window only when not splashing, not pending an end, with
				// the timer running and the view window still. Views 3, 5, 7 and 8 ignore the key.
				// View 4 switches to view 13. Views 1 and 13 close the stage view together with
				// the leaderboard panel, or else ask to quit.
				switch(UIManager.GetInstance().CurrentView())
				{
				case 2:
					if (GetInstance().Splashing)
						return;
					if (GetInstance().GamePendingEnd())
						return;
					if (!GetInstance().GameTimePlaying())
						return;
					if (GetInstance().IsViewWindowMoving())
						return;

					if (SettingManager.GetInstance().IsSEEnable())
						MusicManager.GetInstance().PlayButtonClickSound();
					MessageWindow.GetInstance().ShowPauseWindow();

					break;
				case 3:
				case 5:
				case 7:
				case 8:
					break;
					
				case 4:
					
					if (SettingManager.GetInstance().IsSEEnable())
						MusicManager.GetInstance().PlayButtonClickSound();
					UIManager.GetInstance().ShowView(13); 
					break;
					
				case 1:
				case 13:
					if (SettingManager.GetInstance().IsSEEnable())
						MusicManager.GetInstance().PlayButtonClickSound();

					if (MainView.GetInstance().IsStageViewShow()){
						MainView.GetInstance().HideStageView();
						FacebookLeaderboardPannel.GetInstance().HideWindow();
					}
					else
						MessageWindow.GetInstance().ShowMessage("Quit game?", "确定要退出游戏吗？", 8);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// A release only refreshes lastMatchTime.
	/// </summary>
	public void NotifyCubeRelease(int xCo, int yCo) {
		lastMatchTime = System.DateTime.Now;
	}

	/// <summary>
	/// The pressed coordinates are stored before any gate, so _pressedCubeX/_pressedCubeY hold the
	/// latest press even when that press is then rejected.
	/// </summary>
	public void NotifyCubePress(int xCo, int yCo, GameCube cubeS, Vector3 startP)
	{
		bool debug = false;

		if (debug)
			Debug.Log ("NotifyCubePress  [" + xCo + "," + yCo + "]");

		_pressedCubeX = xCo;
		_pressedCubeY = yCo;
		
		if (!_gamePlaying)
			return;

		if (_loseAnimingFlag)
			return;
		
		// With no moves left, a press can start the lose flow, but only when StageManager is not
		// already pending a lose check and CheckLose confirms. The press is ignored either way.
		if (StageManager.GetInstance().StageMoves <= 0)
		{
			if (!StageManager.GetInstance().IsPendingCheckLose() && StageManager.GetInstance().CheckLose())
			{
				GameLosePending();
				return;
			}
			return;
		}
		
		// Only the ten visible rows starting at _currentWindowStartRow take presses. For example,
		// a start of 4 accepts rows 4 through 13.
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
			return;
		
		if (victoryAnimingFlag || _victoryDialogAniming)
			return;

		if (IsViewWindowMoving())
		{
			PrintDebugMessage("GameEngine NotifyCubePress ViewWindow moving");
			return;
		}
		
		if (_pendingGameLose || _pendingGameVictory || _gamePendingV)
		{
			PrintDebugMessage("GameEngine NotifyCubePress _pendingGameVictory");
			return;
		}
		
		if (HaveMovingCubesEx())
		{
			PrintDebugMessage("GameEngine NotifyCubePress HaveMovingCubes");
			return;
		}
		
		if (DestroyingCubes)
		{
			PrintDebugMessage("GameEngine NotifyCubePress DestroyingCubes");
			return;
		}
		
		if (ISDestroying(xCo, yCo))
		{
			PrintDebugMessage("GameEngine NotifyCubePress ISDestroying(xCo,yCo)");
			return;
		}

		if (IsCubeChained(xCo, yCo))
		{
			PrintDebugMessage("GameEngine NotifyCubePress BackgroundBlockDChain");
			return;
		}

		// Even with moves left, a confirmed lose stops input here.
		if (StageManager.GetInstance().CheckLose())
		{
			GameLosePending();
			return;
		}

		if (debug)
		Debug.Log("NotifyCubePressed  pressed xy=["+_pressedCubeX+","+_pressedCubeY+"]");
		
		// lastMatchTime is refreshed only by a press that passed every gate.
		lastMatchTime = System.DateTime.Now;
	}

	/// <summary>
	/// Scans every column of row r and stops at the first cube that IsMovableCube accepts. Returns
	/// false when the row has none.
	/// </summary>
	public bool HaveMovableCubeRow(int r)
	{
		{
			for (int k = 0; k < colum; k++)
			{
				if (IsMovableCube(r, k))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Scans every board row of column c, not only the visible window.
	/// </summary>
	public bool HaveMovableCubeColum(int c)
	{
		{
			for (int k = 0; k < row; k++)
			{
				if (IsMovableCube(k, c))
					return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Reads cubesScriptReflection, not _cubeData. Any present cube that is not fixed counts,
	/// whatever its kind.
	/// </summary>
	public bool IsFallableCube(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}
		if (cubesScriptReflection[xCo, yCo].IsFixedCube())
		{
			return false;
		}
		

		return true;
	}

	/// <summary>
	/// A cell is empty only if it is not a wall and HaveCubeWithTargetAbsolute reports no cube for
	/// it. Negative coordinates give false.
	/// </summary>
	public bool IsEmptyCube(int xCo, int yCo)
	{
		if (xCo < 0 || xCo > row)
		{
			return false;
		}
		if (yCo < 0 || yCo > colum)
		{
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo))
		{
			return false;
		}
		if (HaveCubeWithTargetAbsolute(xCo, yCo))
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Works as a deny list: any of the listed cube kinds makes the cell immovable. A new immovable
	/// kind needs its own check here.
	/// </summary>
	public bool IsMovableCube(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		GameCube gs = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (gs.IsFixedCube())
		{
			return false;
		}
		if (gs.IsDiamondCube())
		{
			return false;
		}
		if (gs.IsEnemyCube())
		{
			return false;
		}
		if (gs.IsPiggyCube())
		{
			return false;
		}
		if (gs.IsEggyCube())
		{
			return false;
		}
		if (gs.IsUFOCube())
		{
			return false;
		}
		if (gs.IsBallCube())
		{
			return false;
		}
		if (gs.IsSailBoatCube())
		{
			return false;
		}
		if (gs.IsDartsCube())
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Compares local x positions against other cubes targeting the same row (GetCOX), skipping
	/// non-dragging cubes. Returns false as soon as one lies further left. If cubeScript itself is
	/// a diamond cube, every other cube is skipped, so the result is true.
	/// </summary>
	bool IsMostLeftCube(GameCube cubeScript)
	{
		for (int i = 0; i < colum; i++)
		{
			GameCube g = GetCubeScriptWithTarget(cubeScript.GetCOX(), i);
			if (g == null)
				continue;
			
			if (g.Equals(cubeScript))
				continue;
			
			if (g.IsNonDraggingCube())
				continue;

			if (cubeScript.IsDiamondCube())
				continue;

			if (g.transform.localPosition.x < cubeScript.transform.localPosition.x)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Mirror of IsMostLeftCube: returns false when another draggable cube in the row has a greater
	/// local x.
	/// </summary>
	bool IsMostRightCube(GameCube cubeScript)
	{
		for (int i = 0; i < colum; i++)
		{
			GameCube g = GetCubeScriptWithTarget(cubeScript.GetCOX(), i);
			if (g == null)
				continue;
			
			if (g.Equals(cubeScript))
				continue;
			
			if (g.IsNonDraggingCube())
				continue;
			
			if (cubeScript.IsDiamondCube())
				continue;
			
			if (g.transform.localPosition.x > cubeScript.transform.localPosition.x)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Scans only the ten visible rows of the cube's column. A greater local y counts as higher.
	/// </summary>
	bool IsMostTopCube(GameCube cubeScript)
	{
		for (int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; i++)
		{
			GameCube g = GetCubeScriptWithTarget(i, cubeScript.GetCOY());
			if (g == null)
				continue;
			
			if (g.Equals(cubeScript))
				continue;
			
			if (g.IsNonDraggingCube())
				continue;
			
			if (cubeScript.IsDiamondCube())
				continue;
			
			if (g.transform.localPosition.y > cubeScript.transform.localPosition.y)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Mirror of IsMostTopCube: returns false when another draggable cube in the visible column has
	/// a smaller local y.
	/// </summary>
	bool IsMostBottomCube(GameCube cubeScript)
	{
		for (int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; i++)
		{
			GameCube g = GetCubeScriptWithTarget(i, cubeScript.GetCOY());
			if (g == null)
				continue;
			
			if (g.Equals(cubeScript))
				continue;
			
			if (g.IsNonDraggingCube())
				continue;
			
			if (cubeScript.IsDiamondCube())
				continue;
			
			if (g.transform.localPosition.y < cubeScript.transform.localPosition.y)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Direction 1 checks the right border of the cell to the left (yCo - 1), and 2 the cell's own
	/// right border. Direction 3 checks the bottom border of the next row (xCo + 1), and 4 the
	/// cell's own bottom border. Each tests five border kinds; any other direction returns false.
	/// </summary>
	public bool CheckFrameBorder(int xCo, int yCo, int direction)
	{
		switch (direction)
		{
		case 1:
			if (StageManager.GetInstance().BackgroundFrameBorderRight1(xCo, yCo - 1))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderRight2(xCo, yCo - 1))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderRight3(xCo, yCo - 1))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderRight4(xCo, yCo - 1))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderRightFix(xCo, yCo - 1))
			{
				return true;
			}
			break;
		case 2:
			if (StageManager.GetInstance().BackgroundFrameBorderRight1(xCo, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderRight2(xCo, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderRight3(xCo, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderRight4(xCo, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderRightFix(xCo, yCo))
			{
				return true;
			}
			break;
		case 3:
			if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo + 1, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo + 1, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo + 1, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo + 1, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottomFix(xCo + 1, yCo))
			{
				return true;
			}
			break;
		case 4:
			if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo, yCo))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottomFix(xCo, yCo))
			{
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// True if any cell in row r, across all columns, has a right border of any kind.
	/// </summary>
	public bool CheckFrameBorderRow(int r)
	{
		{
			for (int k = 0; k < colum; k++)
			{
				if (StageManager.GetInstance().BackgroundFrameBorderRight1(r, k))
				{
					return true;
				}
				if (StageManager.GetInstance().BackgroundFrameBorderRight2(r, k))
				{
					return true;
				}
				if (StageManager.GetInstance().BackgroundFrameBorderRight3(r, k))
				{
					return true;
				}
				if (StageManager.GetInstance().BackgroundFrameBorderRight4(r, k))
				{
					return true;
				}
				if (StageManager.GetInstance().BackgroundFrameBorderRightFix(r, k))
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Checks bottom borders only within the ten visible rows of column c.
	/// </summary>
	public bool CheckFrameBorderColum(int c)
	{
		for (int k = _currentWindowStartRow; k < _currentWindowStartRow + 10; k++)
		{
			if (StageManager.GetInstance().BackgroundFrameBorderBottom1(k, c))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottom2(k, c))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottom3(k, c))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottom4(k, c))
			{
				return true;
			}
			if (StageManager.GetInstance().BackgroundFrameBorderBottomFix(k, c))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// With a power pending, every marked cube except the clicked one spawns a bullet at its own
	/// position at tile size and 0.7 alpha. Each bullet aims at the clicked cube and carries the
	/// power type. The cube is then destroyed either way.
	/// </summary>
	private void DestroyCubePopStone(int xCo, int yCo, int index, int resPower, GameCube clickedCubeScript)
	{
		GameCube gs = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

		if (resPower > 0 && !gs.Equals(clickedCubeScript))
		{
			GameObject bullet = Instantiate(cubePowerGenBulletPrefab) as GameObject;
			bullet.transform.parent = _gamePanel.transform;
			bullet.transform.localPosition = gs.transform.localPosition;
			bullet.transform.localScale = new Vector3(tileWidth, tileHeight, 1);

			UISprite cubeSprite = bullet.GetComponent(typeof(UISprite)) as UISprite;
			cubeSprite.alpha = 0.7f;
			
			CubePowerGenBulletScript buletScript = bullet.GetComponent(typeof(CubePowerGenBulletScript)) as CubePowerGenBulletScript;
			buletScript.TargetCubeScript = clickedCubeScript;
			buletScript.PowerType = resPower;
			
		}

		gs.DestroyMeNormal(0);

	}

	/// <summary>
	/// Handles exactly one focused cube per call, scanning from the window start row to the last
	/// row. Clearing Focus before returning is what lets the caller's loop end. With a power
	/// pending, the clicked cube is not destroyed but flagged PowerToBeFlag.
	/// </summary>
	public bool DoEliminationOneCube(int resPower, GameCube clickedCubeScript)
	{
		for (int i = _currentWindowStartRow; i <= row - 1; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (_cubeData[i, j] == null)
					continue;
				
				GameCube gs = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
				if (gs.Focus)
				{
					if (resPower > 0 && gs.Equals(clickedCubeScript))
					{
						gs.Focus = false;
						gs.PowerToBeFlag = true;
						return true;
					}
					
					gs.Focus = false;
					
					DestroyCubePopStone(i, j, 0, resPower, clickedCubeScript);

					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The thresholds are tested from largest to smallest, so the biggest qualifying tier wins. Ten
	/// blocks at stage 5 fails the 11 test and passes the 9 test, giving 15; ten blocks at stage 3
	/// gives 13. Five or six blocks at stage 2 or above picks 11 or 12 evenly, because Random.Range
	/// with ints excludes the upper bound. Anything smaller leaves tt at 0, meaning no power.
	/// </summary>
	private void DoElimination(int blocksNum, GameCube clickedCubeScript)
	{
		int count = 0;
		int count2 = 0;

		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (_cubeData[i, j] == null)
					continue;
				
				GameCube gs = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
				if (gs.Focus)
				{
					count2++;
				}
			}
		}

		int tt = 0;
		if (blocksNum >= 11 && UserManager.GetInstance().Stage >= 5)
		{
			tt = 14;
		}
		else if (blocksNum >= 9 && UserManager.GetInstance().Stage >= 4)
		{
			tt = 15;
		}
		else if (blocksNum >= 7 && UserManager.GetInstance().Stage >= 3)
		{
			tt = 13;
		}
		else if (blocksNum >= 5 && UserManager.GetInstance().Stage >= 2)
		{
			if (UnityEngine.Random.Range(1,3) == 1)
				tt = 11;
			else
				tt = 12;
		}
		else
		{
		}
		
		// Removes one focused cube per call until none are left. Only then does it stamp
		// destroyingTime and start DestroyingCubesStopCo by name.
		while(true)
		{
			if (DoEliminationOneCube(tt, clickedCubeScript))
			{
			}
			else
			{
				destroyingTime = DateTime.Now;
				StartCoroutine("DestroyingCubesStopCo");
				break;
			}
		}
	}

	/// <summary>
	/// A recursive four-neighbour flood fill inside the visible window. It counts cubes whose _data
	/// value equals type, skipping power and masked cubes. Setting Focus marks each cube visited,
	/// so each is counted once and the recursion ends. For example, an L of three same-type cubes
	/// returns 3.
	/// </summary>
	private int CheckCanEliminate(int xCo, int yCo, int type)
	{
		int res = 0;

		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
			return res;
		
		if (yCo < 0 || yCo >= colum)
			return res;
		
		if (_cubeData[xCo, yCo] == null)
			return res;

		
		GameCube gs = _cubeData [xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;

		if (gs.IsPowerCube())
			return res;

		if (gs.IsMusked())
			return res;
		
		// The match compares against _data, not against the cube script's own type.
		if (_data[xCo, yCo] != type)
			return res;


		if (gs.Focus)
			return res;
		
		
		res++;
		gs.Focus = true;

		
		
		res += CheckCanEliminate (xCo - 1, yCo, type);
		
		res += CheckCanEliminate (xCo + 1, yCo, type);
		
		res += CheckCanEliminate (xCo, yCo - 1, type);
		
		res += CheckCanEliminate (xCo, yCo + 1, type);

		
		return res;
	}

	/// <summary>
	/// Same fill, but across the whole board, without skipping masked cubes, and calling ShowHint
	/// on each match. It leaves Focus set, so ClearSelection must run before a real
	/// CheckCanEliminate, which would otherwise stop at those cubes.
	/// </summary>
	private int CheckHintCanEliminate(int xCo, int yCo, int type)
	{
		int res = 0;

		if (xCo < 0 || xCo >= row)
			return res;
		
		if (yCo < 0 || yCo >= colum)
			return res;
		
		if (_cubeData[xCo, yCo] == null)
			return res;
		
		if (_data[xCo, yCo] != type)
			return res;
		
		GameCube gs = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

		if (gs.IsPowerCube())
			return res;
		
		if (gs.Focus)
			return res;
		
		res++;
		gs.Focus = true;

		gs.ShowHint();
		
		res += CheckHintCanEliminate(xCo - 1, yCo, type);
		
		res += CheckHintCanEliminate(xCo + 1, yCo, type);
		
		res += CheckHintCanEliminate(xCo, yCo - 1, type);
		
		res += CheckHintCanEliminate(xCo, yCo + 1, type);
		
		return res;
	}

	/// <summary>
	/// Checks the whole board and rejects masked cubes.
	/// </summary>
	bool CubeOfType(int xCo, int yCo, int type)
	{
		if (xCo < 0 || xCo >= row)
			return false;
		if (yCo < 0 || yCo >= colum)
			return false;
		if (_cubeData[xCo, yCo] == null)
			return false;
		
		GameCube gs = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (gs.IsMusked())
			return false;
		
		return _data[xCo, yCo] == type;
	}

	/// <summary>
	/// Limited to the visible window, and also rejects power cubes.
	/// </summary>
	bool CubeOfType1(int xCo, int yCo, int type)
	{
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
			return false;
		if (yCo < 0 || yCo >= colum)
			return false;
		if (_cubeData[xCo, yCo] == null)
			return false;
		
		GameCube gs = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (gs.IsMusked())
			return false;

		if (gs.IsPowerCube())
			return false;
		
		return _data[xCo, yCo] == type;
	}
	
	/// <summary>
	/// Returns false on every path. Its only effect is storing the pressed cell once all gates
	/// pass. The init gate is waived while the training banner is shown.
	/// </summary>
	public bool NotifyClickCube(int xCo, int yCo, GameObject cube)
	{
		if (_switching)
			return false;

		if (!gameInitFinished && !MessageWindow.GetInstance().IsShowTrainingBanner())
			return false;

		if (StageManager.GetInstance().StageMoves <= 0)
			return false;
		
		if (_pendingGameLose || _pendingGameVictory)
			return false;
		
		if (victoryAnimingFlag || _gamePendingV)
			return false;

		if (!_gamePlaying)
			return false;
		
		if (ISDestroying(xCo, yCo))
			return false;

		_pressedCubeX = xCo;
		_pressedCubeY = yCo;

		return false;
	}

	/// <summary>
	/// Resets Focus on every occupied cell of the whole board, including rows above the visible
	/// window.
	/// </summary>
	public void ClearSelection()
	{
		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (_cubeData[i, j] == null)
					continue;
				
				GameCube gs = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
				gs.Focus = false;
			}
		}
	}
	
	/// <summary>
	/// Moves back the pair recorded by Switch. _switchingPass is set to true here, while Switch
	/// sets it to false.
	/// </summary>
	private void ReSwitch()
	{
		_switching = true;
		_switchingPass = true;
		_switchingCount = 0;
		
		if (_cubeData[_switchingCube1X, _switchingCube1Y] == null)
			return;
		
		if (_cubeData[_switchingCube2X, _switchingCube2Y] == null)
			return;
		
		GameCube gs = _cubeData[_switchingCube1X, _switchingCube1Y].GetComponent(typeof(GameCube)) as GameCube;
		gs.SetGameCoordinate(_switchingCube2X, _switchingCube2Y);
		gs.StartMoveSwitch();
		// Both cells hold -2 in _data while their cubes travel, so no type test matches them in
		// flight.
		_data[_switchingCube1X, _switchingCube1Y] = -2;
		
		gs = _cubeData[_switchingCube2X, _switchingCube2Y].GetComponent(typeof(GameCube)) as GameCube;
		gs.SetGameCoordinate(_switchingCube1X, _switchingCube1Y);
		gs.StartMoveSwitch();
		_data[_switchingCube2X, _switchingCube2Y] = -2;

		MusicManager.GetInstance().PlaySE(10, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
	}
	
	/// <summary>
	/// Both cells must be occupied. The coordinates are stored so ReSwitch can reverse the move,
	/// each cube is aimed at the other's cell, and matchCombo restarts at zero.
	/// </summary>
	private void Switch(int xCo, int yCo)
	{
		if (_cubeData[_pressedCubeX, _pressedCubeY] == null || _cubeData[xCo, yCo] == null)
		{
			Debug.Log("Switch   one null");
			return;
		}
		
		matchCombo = 0;
		
		_switching = true;
		_switchingPass = false;
		_switchingCube1X = _pressedCubeX;
		_switchingCube1Y = _pressedCubeY;
		_switchingCube2X = xCo;
		_switchingCube2Y = yCo;
		_switchingCount = 0;
		
		
		GameCube gs = _cubeData[_pressedCubeX, _pressedCubeY].GetComponent(typeof(GameCube)) as GameCube;
		gs.SetGameCoordinate(xCo, yCo);
		gs.StartMoveSwitch();
		_data[_pressedCubeX, _pressedCubeY] = -2;
		
		gs = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		gs.SetGameCoordinate(_pressedCubeX, _pressedCubeY);
		gs.StartMoveSwitch();
		_data[xCo, yCo] = -2;
	}

	/// <summary>
	/// Returns the cube's OutputNum when its type (7 or below) is in StageManager's gather list,
	/// otherwise 0. Cells out of range or outside the visible window return 0 at once.
	/// </summary>
	private int DestroyCube(int xCo, int yCo, int delayFrames = 0, GameCube lastScript = null)
	{
		int res = 0;
		
		if (xCo < 0 || xCo >= row)
			return res;
		
		if (yCo < 0 || yCo >= colum)
			return res;
		
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
			return res;
		
		// Destroying an empty blank cell turns its background gold and repaints the tile sprite
		// fully opaque white. In SJQMode it also swaps the sprite to CubeBg4.
		if (_cubeData[xCo, yCo] == null)
		{
			if (StageManager.GetInstance().BackgroundBlockBlank(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundGold(xCo, yCo);
				
				if (_backgroundTileBlockSprite[xCo, yCo] != null)
				{
					if (SJQMode)
						_backgroundTileBlockSprite[xCo, yCo].spriteName = "CubeBg4";
					_backgroundTileBlockSprite[xCo, yCo].color = new Color(1, 1, 1, 1);
					_backgroundTileBlockSprite[xCo, yCo].MarkAsChanged();
				}

			}
			return res;
		}
		
		GameCube gs = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (gs.GetCubeType() <= 7)
		{
			if (StageManager.GetInstance().IsCubeTypeInGather(gs.GetCubeType()))
			{
				res = gs.OutputNum;
			}
		}
		
		if (gs.IsPowerCube())
		{
			
		}
		else
		{
			// Non-power cubes score 100 plus 10 per scoreFactor; a scoreFactor of 3 gives 130.
			gs.FruitScore = 100 + 10 * scoreFactor;
		}
		
		gs.LastEggScript = lastScript;
		
		gs.DestroyMeNormal(0);
		return res;
	}

	/// <summary>
	/// Rejects moving, super-bomb and masked cubes. Unlike IsCubeOfType, it still accepts
	/// chain-locked cubes and destroying egg cubes. A match is either an equal _data value or the
	/// cube's own IsBombOfCubeType.
	/// </summary>
	private bool IsCubeOfTypeExDestroying(int xCo, int yCo, int type)
	{
		if (xCo < 0 || xCo >= row)
			return false;
		if (yCo < 0 || yCo >= colum)
			return false;
		
		if (cubesScriptReflection[xCo, yCo] == null)
			return false;
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
			return false;
		
		if (cubesScriptReflection[xCo, yCo].IsMoving())
			return false;

		if (cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
			return false;
		
		if (cubesScriptReflection[xCo, yCo].IsMusked())
			return false;
				
		return _data[xCo, yCo] == type || cubesScriptReflection[xCo, yCo].IsBombOfCubeType(type);
	}

	/// <summary>
	/// Maps 111 to 1, 136 to 2, 161 to 3 and 186 to 5 on both sides, then compares. So (136, 2) is
	/// true and (111, 136) is false; unlisted values compare as they are.
	/// </summary>
	private bool IsBombOfCubeType(int type1, int type2)
	{
		if (type1 == 111)
		{
			type1 = 1;
		}
		if (type1 == 136)
		{
			type1 = 2;
		}
		if (type1 == 161)
		{
			type1 = 3;
		}
		if (type1 == 186)
		{
			type1 = 5;
		}

		if (type2 == 111)
		{
			type2 = 1;
		}
		if (type2 == 136)
		{
			type2 = 2;
		}
		if (type2 == 161)
		{
			type2 = 3;
		}
		if (type2 == 186)
		{
			type2 = 5;
		}
		
		return type1 == type2;
	}
	
	/// <summary>
	/// Like IsCubeOfType but accepts chain-locked cubes. The bomb match runs this class's
	/// IsBombOfCubeType on the _data value, not the cube's own method.
	/// </summary>
	private bool IsCubeOfType2(int xCo, int yCo, int type)
	{
		if (xCo < 0 || xCo >= row)
			return false;
		if (yCo < 0 || yCo >= colum)
			return false;
		
		if (cubesScriptReflection[xCo, yCo] == null)
			return false;
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
			return false;
		
		if (cubesScriptReflection[xCo, yCo].IsMoving())
			return false;
		
		if (cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
			return false;
		
			if (cubesScriptReflection[xCo, yCo].IsEggCube() && cubesScriptReflection[xCo, yCo].IsDestroying())
				return false;
		
			if (cubesScriptReflection[xCo, yCo].IsMusked())
				return false;

		return _data[xCo, yCo] == type || IsBombOfCubeType(_data[xCo, yCo], type);
	}
	
	/// <summary>
	/// The strictest type test: it also rejects chain-locked cubes and destroying egg cubes.
	/// </summary>
	private bool IsCubeOfType(int xCo, int yCo, int type)
	{
		if (xCo < 0 || xCo >= row)
			return false;
		if (yCo < 0 || yCo >= colum)
			return false;
		
		if (cubesScriptReflection[xCo, yCo] == null)
			return false;
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
			return false;
		
		if (cubesScriptReflection[xCo, yCo].IsMoving())
			return false;
		
		if (cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
			return false;

		if (cubesScriptReflection[xCo, yCo].IsEggCube() && cubesScriptReflection[xCo, yCo].IsDestroying())
			return false;
		
		if (cubesScriptReflection[xCo, yCo].IsMusked())
			return false;
		
		if (cubesScriptReflection[xCo, yCo].IsChainLock())
			return false;

		return _data[xCo, yCo] == type || cubesScriptReflection[xCo, yCo].IsBombOfCubeType(type);
	}
	
	/// <summary>
	/// Reports the GameCube.Trapped flag, with false for out-of-range or empty cells.
	/// </summary>
	private bool IsTrappedCube(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
			return false;
		if (yCo < 0 || yCo >= colum)
			return false;
		
		if (_cubeData[xCo, yCo] == null)
			return false;
		
		GameCube gs = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (gs.Trapped)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hides both background panels when present, then destroys every child of _backgroundPanel
	/// except the four named hint and label objects. Unity's Destroy takes effect at the end of the
	/// frame, so childCount and the GetChild indices stay valid during the loop.
	/// </summary>
	private void DestroyGameBackground()
	{
		if(_background1Panel!=null)
		{
			_background1Panel.gameObject.SetActive(false);
			_backgroundTilePanel.gameObject.SetActive(false);
		}
		
		{
			int iBgChildCount = _backgroundPanel.transform.childCount;
			for (int i = 0; i < iBgChildCount; i++)
			{
				if (_backgroundPanel.transform.GetChild(i).name.Equals ("NOTHint"))
					continue;
				if (_backgroundPanel.transform.GetChild(i).name.Equals ("NOTHintDrag"))
					continue;

				if (_backgroundPanel.transform.GetChild(i).name.Equals ("NOTLabel"))
					continue;

				if (_backgroundPanel.transform.GetChild(i).name.Equals ("NOTLabelBg"))
					continue;

				Destroy(_backgroundPanel.transform.GetChild(i).gameObject);
			}
		}
		
		// The tile background is removed separately after the panel children.
		DestroyGameTileBackground();
	}
}
