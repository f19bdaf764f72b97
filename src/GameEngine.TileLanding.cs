/*
 * Moves special pieces, spawns pigs, fires sun power and settles each tile as it lands on a grid
 * indexed [row, column], with tile state kept in _data, _cubeData, cubesTypeReflection and
 * cubesScriptReflection. Most piece logic runs through CheckFruitsMoving, which runs its fixed
 * chain of checks once each time _checkFruitsMovingFlag is set. CubeAtPosition sets that flag
 * after a user swap makes a match. CubeAtPosition runs each time a cube arrives: it records the
 * cube, may send it on down a column or through a volume frame, resolves a pending swap, and
 * checks matches, slides, victory and loss once nothing is moving. The two text helpers spawn
 * floating labels on the power panel.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Tries up to 1000 random cells in the ten rows starting at _currentWindowStartRow, skipping
	/// empty cells and cubes whose IsNonMuskCanMoveCube is true. If every try fails, it takes the
	/// first qualifying cube in allCubes order and reads its coordinates from the cube. If none
	/// qualifies, it returns null and the out values hold the last random draw.
	/// </summary>
	public GameObject GetARandomFruitForMusk (out int xCo, out int yCo)
	{
		GameCube gcs;
		bool canMove = false;
		int counter = 0;
		xCo = yCo = 0;
		while (counter < 1000) {
			counter++;
			// Integer Random.Range excludes its upper bound, so x covers exactly rows start to
			// start+9 and y covers 0 to colum-1.
			xCo = UnityEngine.Random.Range (_currentWindowStartRow, _currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range (0, colum);
			if (_cubeData [xCo, yCo] == null) {
				continue;
			}
			gcs = _cubeData [xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
			if (gcs.IsNonMuskCanMoveCube ())
				continue;
			canMove = true;
			break;
		}
		if (!canMove) {
			foreach (GameObject go in allCubes) {
				gcs = go.GetComponent (typeof(GameCube)) as GameCube;
				if (gcs.IsNonMuskCanMoveCube ())
					continue;
				xCo = gcs.GetCOX ();
				yCo = gcs.GetCOY ();
				return go;
			}
		} else {
			// On stage 3 while stage3PowerFlag is set, the random pick is replaced by cell (1,3),
			// and whatever _cubeData holds there is returned.
			if (UserManager.GetInstance ().Stage == 3 && stage3PowerFlag) {
				xCo = 1;
				yCo = 3;
			}
			return _cubeData [xCo, yCo];
		}
		return null;
	}
	
	
	/// <summary>
	/// Uses the same random-then-scan search as GetARandomFruitForMusk, with IsNonPiggyCanMoveCube
	/// as the filter and no stage override.
	/// </summary>
	public GameObject GetARandomFruitForPiggy (out int xCo, out int yCo)
	{
		GameCube gcs;
		bool canMove = false;
		int counter = 0;
		xCo = yCo = 0;
		while(counter < 1000)
		{
			counter++;
			xCo = UnityEngine.Random.Range(_currentWindowStartRow,_currentWindowStartRow+10);
			yCo = UnityEngine.Random.Range(0,colum);
			
			if(_cubeData[xCo,yCo] == null)
			{
				continue;
			}
			gcs = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube; 
			if(gcs.IsNonPiggyCanMoveCube())
				continue;
			canMove = true;
			break;
		}
		
		if(!canMove)
		{	
			foreach(GameObject go in allCubes)
			{
				gcs = go.GetComponent(typeof(GameCube)) as GameCube;
				if(gcs.IsNonPiggyCanMoveCube())
					continue;
				xCo = gcs.GetCOX();
				yCo = gcs.GetCOY();
				return go;
			}
			
		}
		else
		{
			return _cubeData[xCo,yCo];
		}
		return null;
	}
	
	/// <summary>
	/// Both cells must lie between the window start row and row-1 and between columns 0 and
	/// colum-1. The source coordinates are only range-checked against these bounds. The target must
	/// hold a cube that is piggy-movable and is not moving, destroying or falling. The return value
	/// tells whether JumpPiggyToCube was started.
	/// </summary>
	public bool PiggyJumpToCube(GameCube srcScript,int xCo,int yCo,int tX,int tY)
	{//move cube in(xCo,yCo) to target cube in (tX,tY)
		if(xCo < _currentWindowStartRow || xCo >= row)
		{
			return false;
		}
		
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(tX < _currentWindowStartRow || tX >= row)
		{
			return false;
		}
		
		if(tY < 0 || tY >= colum)
		{
			return false;
		}

		if(_cubeData[tX,tY] == null)
		{
			return false;
		}
		GameCube gcscript = _cubeData[tX,tY].GetComponent(typeof(GameCube)) as GameCube;

        if (gcscript.IsNonPiggyCanMoveCube())
		{
            return false;
        }

        if (gcscript.IsMoving() || gcscript.IsDestroying() || gcscript.IsFalling())
		{
			return false;
		}
		srcScript.JumpPiggyToCube(gcscript);
		return true;
	}
	
	/// <summary>
	/// Uses the same guards as PiggyJumpToCube, with IsNonMuskCanMoveCube as the target filter, and
	/// starts MoveDMuskToCube on success.
	/// </summary>
	public bool MuskJumpToCube(GameCube srcScript,int xCo,int yCo,int tX,int tY)
	{//move cube in(xCo,yCo) to target cube in (tX,tY)
		if(xCo < _currentWindowStartRow || xCo >= row)
		{
			return false;
		}
		
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(tX < _currentWindowStartRow || tX >= row)
		{
			return false;
		}
		
		if(tY < 0 || tY >= colum)
		{
			return false;
		}
		if(_cubeData[tX,tY] == null)
		{
			return false;
		}
		GameCube gcscript = _cubeData[tX,tY].GetComponent(typeof(GameCube)) as GameCube;

        if (gcscript.IsNonMuskCanMoveCube())
		{
            return false;
        }

        if (gcscript.IsMoving() || gcscript.IsDestroying() || gcscript.IsFalling())
		{
			return false;
		}
		srcScript.MoveDMuskToCube(gcscript);
		return true;
	}
	
	/// <summary>
	/// Collects every DMusk cube first and only then makes them jump, so the scan of allCubes is
	/// complete before any move starts. Each piece draws its own random target, and a rejected jump
	/// is simply skipped.
	/// </summary>
	public void CheckDMuskJump ()
	{
		GameCube gcs;
		GameObject target;
		int xCo,yCo,tX,tY;
		ArrayList list = new ArrayList ();
		foreach (GameObject go in allCubes) {
			gcs = go.GetComponent (typeof(GameCube)) as GameCube;
			if (gcs.IsDMusk ()) {
				list.Add (go);
			}
		}
		if (list.Count <= 0)
			return;
		for (int i = 0; i < list.Count; i++) {
			gcs = (list [i] as GameObject).GetComponent (typeof(GameCube)) as GameCube;
			xCo = gcs.GetCOX ();
			yCo = gcs.GetCOY ();
			target = GetARandomFruitForMusk (out tX, out tY);
			if (target == null)
				continue;
			MuskJumpToCube (gcs, xCo, yCo, tX, tY);
		}
	}
	
	
	/// <summary>
	/// Uses the same collect-then-jump pass as CheckDMuskJump for cubes where IsPiggyCube3 is true.
	/// </summary>
	public void CheckPiggyJump()
	{
        GameCube gcs;
        GameObject target;
        int xCo, yCo, tX, tY;
        ArrayList list = new ArrayList();
        foreach (GameObject go in allCubes)
		{
            gcs = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gcs.IsPiggyCube3())
			{
                list.Add(go);
            }
        }
        if (list.Count <= 0)
			return;
        for (int i = 0; i < list.Count; i++)
		{
            gcs = (list[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
            xCo = gcs.GetCOX();
            yCo = gcs.GetCOY();
            target = GetARandomFruitForPiggy(out tX, out tY);
            if (target == null)
                continue;
            PiggyJumpToCube(gcs, xCo, yCo, tX, tY);
        }
    }
	
	/// <summary>
	/// Returns true for an in-bounds cell whose cube has type 7 or lower, the same cut-off used by
	/// IsValidStar and ChangeToPowerCubeAndInvoke. Rows are checked from 0, not from the window
	/// start.
	/// </summary>
	public bool IsValidFruit(int xCo,int yCo)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}	
		if(cubesScriptReflection[xCo,yCo] == null)
		{	
			return false;
		}
		
		if(cubesScriptReflection[xCo,yCo].GetCubeType() <= 7)
        {
            return true;
        }
		
		return false;
	}
	
	/// <summary>
	/// Returns false while cubes are being destroyed or the game is reiniting, and in any stage
	/// mode other than 12 that is not pig-gathering. CheckPigDuplicate takes a false result as the
	/// cue to spawn new pigs.
	/// </summary>
	public bool HavePigs()
	{
		if(DestroyingCubes)
		{
			return false;
		}
		
		if(IsGameReiniting())
		{
			return false;
		}
		
        if (StageManager.GetInstance().StageMode != 12
            && !StageManager.GetInstance().IsGatherPig())
		{
            return false;
        }

        for (int x = _currentWindowStartRow; x < row; x++)
		{
			for(int y = 0; y < colum; y++)
			{
                if (cubesTypeReflection[x, y] > 0 && cubesScriptReflection[x, y] != null && cubesScriptReflection[x, y].IsPigCube())
				{	
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Scans from the window start row to the last row for a ball-spot cube, with no stage-mode
	/// check.
	/// </summary>
	public bool HaveBallSpot()
	{
        for (int x = _currentWindowStartRow; x < row; x++)
		{
			for(int y = 0; y < colum; y++)
			{
                if (cubesTypeReflection[x, y] > 0 && cubesScriptReflection[x, y] != null && cubesScriptReflection[x, y].IsBallSpotCube())
				{	
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Uses the same mode guard and scan range as HavePigs and calls DestoryMePig(false) on each
	/// pig found.
	/// </summary>
	public void DestoryAllPigs()
	{
        if (StageManager.GetInstance().StageMode != 12
            && !StageManager.GetInstance().IsGatherPig())
		{
            return;
        }

        for (int x = _currentWindowStartRow; x < row; x++)
		{
			for(int y = 0; y < colum; y++)
			{
				if(cubesTypeReflection[x, y] > 0 && cubesScriptReflection[x, y] != null && cubesScriptReflection[x, y].IsPigCube())
				{	
					cubesScriptReflection[x, y].DestoryMePig(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Walks from endX up to startX, so higher row indices go first. Each occupied cube is
	/// retargeted to (x, destCol) with a one-second move. Its source cell is then cleared in both
	/// grids, and FallOneLevel(x, srcCol) is called for the emptied cell.
	/// </summary>
	public void MoveColumSecToLeft(int srcCol,int startX,int endX,int destCol)
	{
		Debug.Log("MoveColumSecToLeft  col[" + srcCol + "]-[" + startX + "," + endX + "] to destCol=" + destCol);
		GameCube gcs;
        for (int x = endX; x >= startX; x--)
		{
			if(_cubeData[x,srcCol] == null)
			{
				continue;
			}
			gcs = _cubeData[x,srcCol].GetComponent(typeof(GameCube)) as GameCube;
			gcs.SetGameCoordinate(x, destCol);
			gcs.StartMove(1.0f);
			_cubeData[x,srcCol] = null;
			_data[x,srcCol] = 0;
			FallOneLevel(x, srcCol);
		}
	}
	/// <summary>
	/// Out-of-range cells count as not empty. A cell is empty only when _data is 0, the background
	/// is not a wall, and no cube is already heading to it.
	/// </summary>
	public bool IsEmptyBlock(int xCo,int yCo)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(_data[xCo,yCo] == 0 &&
            !StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) && !HaveCubeWithTarget(xCo,yCo))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Both endpoints must fall inside the ten visible rows. If startX is greater than endX, the
	/// loop does not run and the column counts as empty.
	/// </summary>
	public bool IsEmyptColum(int col,int startX,int endX)
	{
		if(col < 0 || col >= colum)
		{
			return false;
		}
		if(startX < _currentWindowStartRow || startX >= _currentWindowStartRow+10)
		{
			return false;
		}
		if(endX < _currentWindowStartRow || endX >= _currentWindowStartRow+10)
		{
			return false;
		}
        for (int x = startX; x <= endX; x++)
		{
			if(!IsEmptyBlock(x, col))
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Applies IsValidFruit's rule and also rejects chained, bug and egg cubes.
	/// </summary>
	public bool IsValidStar(int xCo,int yCo)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}	
		if(cubesScriptReflection[xCo,yCo] == null)
		{	
			return false;
		}
		
		if(cubesScriptReflection[xCo,yCo].IsChained())
		{
			return false;
		}
		if(cubesScriptReflection[xCo,yCo].IsBugCube())
		{
			return false;
		}
		if(cubesScriptReflection[xCo,yCo].IsEggCube())
		{
			return false;
		}
		if(cubesScriptReflection[xCo,yCo].GetCubeType() <= 7)
        {
            return true;
        }
		return false;
	}
	
	/// <summary>
	/// Acts only in pig modes and only when no pig remains. It then turns min(3, PigTarget -
	/// PigNum) tiles into pigs. For example, a target of 10 with 8 gathered gives 8+3 &gt; 10, so 2
	/// pigs. With 5 gathered it gives 3 pigs. Once PigNum reaches PigTarget the count is zero or
	/// less and the loop does nothing.
	/// </summary>
	public void CheckPigDuplicate()
	{
		bool trace = false;
		if(trace)
			Debug.Log("CheckPigDuplicate   enter");
        if (StageManager.GetInstance().StageMode != 12
            && !StageManager.GetInstance().IsGatherPig())
		{
			if(trace)
				Debug.Log("CheckPigDuplicate   return 1");

            return;
        }
		
		
		
		if(HavePigs())
		{
			if(trace)
				Debug.Log("CheckPigDuplicate   return  have pigs");
			return;
		}
		int smount = 0;
        if (StageManager.GetInstance().PigNum + 3 > StageManager.GetInstance().PigTarget)
		{
            smount = StageManager.GetInstance().PigTarget - StageManager.GetInstance().PigNum;
			
        }
		else
		{
			smount = 3;
		}
		
		if(trace)
		{	
			Debug.Log("CheckPigDuplicate   generate pigs=" + smount);
		}
		
		GameObject go;
		GameCube gcs;
		int xCo,yCo;
		for(int i = 0;i < smount;i++)
		{
			go = GetARandomFruitForPig(out xCo,out yCo);
			// On stage 251 the first call places the three pigs at fixed cells. pigTrainied is set
			// only after the loop, so every later call uses the random picks.
			if(UserManager.GetInstance().Stage == 251 && !pigTrainied)
			{
				if(i == 0)
				{
					xCo = 1;
					yCo = 4;
					go = _cubeData[xCo, yCo];
				}
				else if(i == 1)
				{
					xCo = 3;
					yCo = 1;
					go = _cubeData[xCo, yCo];
				}
				else if(i == 2)
				{
					xCo = 4;
					yCo = 6;
					go = _cubeData[xCo, yCo];
				}
			}
			gcs = go.GetComponent(typeof(GameCube)) as GameCube; 
			// Each chosen tile is lowered 20 units in local y before it becomes type 65 and starts
			// a slow move.
			gcs.transform.localPosition = new Vector3(gcs.transform.localPosition.x, gcs.transform.localPosition.y - 20, gcs.transform.localPosition.z);
			gcs.SetCubeType(65,false);//pig type
			gcs.StartMoveSlow();
		}
		pigTrainied = true;
	}
	
	/// <summary>
	/// Scans the whole grid, not just the visible window. Each sun background cell spawns one
	/// MagicPower piece per valid fruit among its up to eight neighbours. Each piece starts at the
	/// sun, gets the neighbour's position and cube as its target, and gets PowerFlag 6.
	/// </summary>
	public void CheckSunOutput()
	{
		GameObject power;
		PropBulletScript bullet;
		Vector3 direction;
		KingBoosterPowerPieceScript powerscript;
		for(int i = 0; i < row; i++)
		{
			for(int j = 0; j < colum; j++)
			{
				if(StageManager.GetInstance().BackgroundSun(i,j))
				{//sun at position(i,j),output power
					for(int p = (i-1);p <= (i+1);p++)
					{
						for(int q = (j-1);q <= (j+1);q++)
						{
							if(IsValidFruit(p,q))
							{
								if(!(p == i && q == j))
								{
									power = (GameObject)Instantiate(magicPowerPiecePrefab);
									power.transform.parent = _gamePanel.transform;
									power.name = "MagicPower";
									power.transform.localPosition = GetCubePosition(i,j);
									power.transform.localScale = new Vector3(1,1,1);
									// direction runs from the neighbour to the sun. Atan only
									// spans -90 to 90 degrees, so 180 is subtracted when
									// direction.x is negative. For a neighbour in the same column,
									// x is 0, y/x is ±Infinity and Atan gives ±90 degrees through
									// the first branch. For a neighbour at (-1,0) in screen terms,
									// Atan gives 0 and the second branch gives -180.
									direction = (power.transform.localPosition - GetCubePosition(p,q));
									if(direction.x >= 0)
									{
										power.transform.Rotate(new Vector3(0, 0, 1), Mathf.Atan(direction.y / direction.x) * 180/Mathf.PI);
									}
									else
									{
										power.transform.Rotate(new Vector3(0, 0, 1), Mathf.Atan(direction.y / direction.x) * 180/Mathf.PI - 180);
									}
									powerscript = power.GetComponent(typeof(KingBoosterPowerPieceScript)) as KingBoosterPowerPieceScript;
									powerscript.TargetPos = GetCubePosition(p,q);
									powerscript.PowerFlag = 6;
									powerscript.CubeObj = _cubeData[p,q];
								}
							}
						}
					}
				}
			}
		}
	}

    /// <summary>
    /// Works only within the ten visible rows. It turns a type 7 or lower cube into power kind 1,
    /// flags it to live one step, and calls DestroyMe(0, true) on it straight away.
    /// </summary>
    private void ChangeToPowerCubeAndInvoke(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        if (_cubeData[xCo, yCo] == null)
        {
            return;
        }
		GameCube gcscript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if(gcscript.GetCubeType() > 7)
        {
            return;
        }
		gcscript.ChangeToPowerCube(1);
        gcscript.PowerFruitsLiveOneStepFlag = true;
        gcscript.DestroyMe(0, true);
    }
	
	/// <summary>
	/// Collects the bomb cubes first, then advances each one's counter.
	/// </summary>
	public void CheckBombCounter()
	{
		ArrayList list = new ArrayList();
		GameCube gcs;
		int xCo,yCo;
		foreach(GameObject go in allCubes)
		{
			gcs = go.GetComponent(typeof(GameCube)) as GameCube;
			if(gcs.IsBombCube())
			{
				list.Add(go);
			}
		}
		if(list.Count <= 0)
			return;
		for(int i = 0;i < list.Count;i++)
		{
			gcs = (list[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			xCo = gcs.GetCOX();
			yCo = gcs.GetCOY();
			gcs.UpdateBombCounter();
		}
	}
	
	/// <summary>
	/// The flag is cleared before the chain runs, so one trigger runs every check exactly once, in
	/// this fixed order. In BLOCKS_POWER_BOMB3 mode the trapped fruits do not move.
	/// </summary>
	public void CheckFruitsMoving()
	{
		if(!_checkFruitsMovingFlag)
			return;
		_checkFruitsMovingFlag = false;
		CheckBugDuplicate();
		CheckIceHeartDuplicate();
		CheckSpreadIceSpread();
		CheckSpiderMove();
		CheckPigDuplicate();
		CheckTwoLight();
		CheckArrowMove();
		CheckColorTypeChange();
		CheckMuskMove();
		CheckSandMove();
		CheckDMuskJump();
		CheckPiggyJump();
		CheckSunOutput();
		CheckBombCounter();
		if(StageManager.GetInstance().StageMode == GameEngine.BLOCKS_POWER_BOMB3)
		{
			return;
		}
		// Starts from a random direction from 1 to 4 and tries all four, wrapping from 4 back to
		// 1. The codes are 1 = y-1, 2 = x+1, 3 = y+1 and 4 = x-1. Starting at 3, the order is y+1,
		// x-1, y-1, x+1. The first move allowed is made, and i = 10 ends the loop. If none is
		// allowed, the fruit stays where it is.
		if(_trappedFruit1 != null)
		{
			 GameCube gcs = _trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
			 int directionType = UnityEngine.Random.Range(1, 5);
				for(int i = 0; i < 4; i++)
				{
					switch(directionType)
					{
						case 1:
							if(CheckFruitCanMoveTo(gcs.GetCOX(), gcs.GetCOY() - 1))
							{
								MoveFruitsTo(_trappedFruit1, gcs.GetCOX(), gcs.GetCOY() - 1);
								i = 10;
							}
							break;
						case 2:
							if(CheckFruitCanMoveTo(gcs.GetCOX() + 1, gcs.GetCOY()))
							{
								MoveFruitsTo(_trappedFruit1, gcs.GetCOX() + 1, gcs.GetCOY());
								i = 10;
							}
							break;
						case 3:
							if(CheckFruitCanMoveTo(gcs.GetCOX(), gcs.GetCOY() + 1))
							{
								MoveFruitsTo(_trappedFruit1, gcs.GetCOX(), gcs.GetCOY() + 1);
								i = 10;
							}
							break;
						case 4:
							if(CheckFruitCanMoveTo(gcs.GetCOX() - 1, gcs.GetCOY()))
							{
								MoveFruitsTo(_trappedFruit1, gcs.GetCOX() - 1, gcs.GetCOY());
								i = 10;
							}
							break;
					 }
					 directionType++;
					 if(directionType > 4)
							directionType = 1;
				}
		}
		// The second trapped fruit draws its own random start and moves independently of the
		// first.
		if(_trappedFruit2 != null)
		{
			GameCube gcs = _trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
			int directionType = UnityEngine.Random.Range(1, 5);
			for(int i = 0; i < 4; i++)
			{
				switch(directionType)
				{
					case 1:
						if(CheckFruitCanMoveTo(gcs.GetCOX(), gcs.GetCOY() - 1))
						{
							MoveFruitsTo(_trappedFruit2, gcs.GetCOX(), gcs.GetCOY() - 1);
							i = 10;
						}
						break;
					case 2:
						if(CheckFruitCanMoveTo(gcs.GetCOX() + 1, gcs.GetCOY()))
						{
							MoveFruitsTo(_trappedFruit2, gcs.GetCOX() + 1, gcs.GetCOY());
							i = 10;
						}
						break;
					case 3:
						if(CheckFruitCanMoveTo(gcs.GetCOX(), gcs.GetCOY() + 1))
						{
							MoveFruitsTo(_trappedFruit2, gcs.GetCOX(), gcs.GetCOY() + 1);
							i = 10;
						}
						break;
					case 4:
						if(CheckFruitCanMoveTo(gcs.GetCOX() - 1, gcs.GetCOY()))
						{
							MoveFruitsTo(_trappedFruit2, gcs.GetCOX() - 1, gcs.GetCOY());
							i = 10;
						}
						break;
				}
				directionType++;
				if(directionType > 4)
						directionType = 1;
			}
		}
	}

    /// <summary>
    /// Runs when a cube arrives at (xCo,yCo). Type 27 and fixed cells are just recorded, with no
    /// speed change, falling, volume transfer or swap handling, and the can-switch check is
    /// rescheduled.
    /// </summary>
    public void CubeAtPosition(int xCo, int yCo, int type, GameObject cube)
    {
		bool trace = false;
		if(trace)
			Debug.Log("CubeAtPosition  enter  [" + xCo + "," + yCo + "]");
		
        if (type == 27 || IsCubeFixed(xCo,yCo))
        {
            _data[xCo, yCo] = type;
            _cubeData[xCo, yCo] = cube;

            _pendingCheckIfCanSwitch = true;
            _pendingCheckFrameIndex = 0;
			if(trace)
				Debug.Log("CubeAtPosition  BUG");
            return;
        }
		
		// Each regular landing raises speedFactor by SPEED_FACTOR_ACC, capped at SPEED_MAX.
		speedFactor += SPEED_FACTOR_ACC;
		
		if(speedFactor > SPEED_MAX)
		{
				speedFactor = SPEED_MAX;
		}
		if(gameInitFinished)
		{
			// When CheckIfCanWitchSingleEx fails and the cell at xCo-1 is open, every consecutive
			// open, empty, untargeted cell from xCo-1 toward the window start gets FallOneLevel.
			// On the early return the landed cube is not written into _data or _cubeData.
			if(!CheckIfCanWitchSingleEx(xCo, yCo, type, cube))
			{
				if(xCo > _currentWindowStartRow)
				{
					if(!StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo) &&
						!IsCubeFixed(xCo - 1,yCo) && !HaveCubeWithTarget(xCo - 1,yCo) && _data[xCo - 1,yCo] == 0)
					{
                        int frameCounter = 0;
                        for (int x = xCo - 1; x >= _currentWindowStartRow; x--)
                        {
							if(_data[x,yCo] == 0 &&
								!StageManager.GetInstance().BackgroundBlockWall(x,yCo) &&
								!IsCubeFixed(x,yCo) && !HaveCubeWithTarget(x,yCo))
							{
								FallOneLevel(x,  yCo);
                                frameCounter++;
							}
							else
							{
								break;
							}
						}
                        if (frameCounter > 0)
                        {
                            // 至少有一块有下落,return.
                            return;
                        }
					}
				}
			}
			
			GameCube gcs = (cube.GetComponent(typeof(GameCube)) as GameCube);
			int targetL,targetK;
			if(trace && StageManager.GetInstance().BackgroundFrameVolumIn(xCo - 1,yCo,out targetL,out targetK))
			{
				Debug.Log("There is a Volum Out [" + xCo + "," + yCo + "].pos = [" + targetL + "," + targetK + "]");
			}
			// A volume inlet at xCo-1 with an empty exit cell diverts the cube. Its cell is
			// cleared and it is retargeted to the exit. It then moves from half a tile below its
			// current position to half a tile above the exit, and the cell it left falls one
			// level.
			if(StageManager.GetInstance().BackgroundFrameVolumIn(xCo - 1,yCo,out targetL,out targetK))
			{
				if(IsEmptyCube(targetL,targetK))
				{
					if(trace)
						Debug.Log("Volum Out [" + xCo + "," + yCo + "].pos = [" + targetL + "," + targetK + "]");
					_data[xCo,yCo] = 0;
					_cubeData[xCo,yCo] = null;
					gcs.SetGameCoordinate(targetL,targetK);
					Vector3 first = GetCubePosition(xCo,yCo),last = GetCubePosition(targetL,targetK);
					gcs.StartMoveVolution(4,new Vector3(first.x,first.y - tileHeight / 2.0f,first.z),new Vector3(last.x,last.y + tileHeight / 2.0f,last.z));
					FallOneLevel(xCo,yCo);
					return;
				}
			}
			
		}
        _data[xCo, yCo] = type ;
		// Landing on a blank-no-cube background cell turns that cell into a blank background.
		if(StageManager.GetInstance().BackgroundBlockBlankNoCube(xCo,yCo))
		{
			StageManager.GetInstance().SetBackgroundBlank(xCo,yCo);
		}
        _cubeData[xCo, yCo] = cube;
		if(trace)
		{
            Debug.Log("CubeAtPosotion  cubedata[" + xCo + "," + yCo + "]=" + _cubeData[xCo, yCo]);
		}
        GameCube gcscript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

		int volumL,volumK;
		// A type 64 cube that reaches its column's bottom row, with no volume inlet directly
		// above, is marked for diamond gathering.
		if(type == 64 && xCo == StageManager.GetInstance().GetBottomRow(yCo) &&
			!StageManager.GetInstance().BackgroundFrameVolumIn(xCo - 1,yCo,out volumL,out volumK))
		{
			gcscript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			gcscript.PendingDiamondGather();
		}

        // Each of the two swapped cells counts once as it lands. After both have landed, both
        // positions are checked for a match. A match passes the swap. If it came from a user drag,
        // it also arms _checkFruitsMovingFlag, updates UFO lives and uses one move. If _switchingPass is true,
        // whether set here or earlier, the swap ends. Otherwise ReSwitch swaps the cubes back.
        if (_switching && ((xCo == _switchingCube1X && yCo == _switchingCube1Y)
                || (xCo == _switchingCube2X && yCo == _switchingCube2Y)))
        {
            _switchingCount++;
            if (_switchingCount >= 2)
            {
                bool disappear1 = CheckDisappear(_switchingCube1X, _switchingCube1Y);
                bool disappear2 = CheckDisappear(_switchingCube2X, _switchingCube2Y);
                if(disappear1 || disappear2)
                {
                    _switchingPass = true;
					if(_userDragFlag)
					{
						_userDragFlag = false;
						_checkFruitsMovingFlag = true;
						UpdateUFOLives();
						StageManager.GetInstance().StageMoves--;
						GameTopBannerView.GetInstance().UpdateMoves();
					}
                }
                if (_switchingPass)
                {
                    _switching = false;
                }
                else
                {
                    ReSwitch();
                }
            }
        }
        else
        {
            if (xCo == moveBlankCubeX && yCo == moveBlankCubeY)
            {
                moveBlankCubeX = -1;
                moveBlankCubeY = -1;
            }
        }

        RemoveFalling(cube);
		if(trace)
		{
            Debug.Log("CubeAtPosotion 1 cubedata[" + xCo + "," + yCo + "]=" + _cubeData[xCo, yCo]);
		}
        // This runs only once no cube is still moving. Pending matches return before slides,
        // victory or loss are judged. A pending slide also returns. Victory is tested before loss,
        // so a board meeting both conditions counts as a win.
        if (!HaveMovingCubes())
        {
            _switching = false;
			MessageWindow.GetInstance().CheckNextTrainingStepForStage4();
            SyncCubeDatas();
            ResetBackgroundBlockFlags();
            CheckViewWindowMoving();
            if (CheckDisappearAll())
            {
                return;
            }
            CheckViewWindowMoving();
            if (CheckEmptyCubeSlide())
            {
                return;
            }
			
			// The piece-moving chain is not run here. It is scheduled through
			// _pendingCheckFruitsMoveFlag from frame 0, while the UFO and ice-heart reverts run
			// now.
			if(_checkFruitsMovingFlag)
			{
				_pendingCheckFruitsMoveFlag = true;
				_pendingCheckFruitsFrameIndex = 0;
				CheckUFORevert();
				CheckIceHeartRevert();
			}
			
            if (StageManager.GetInstance().CheckVictory())
            {
                GameVictoryPending();
				if(trace)
					Debug.Log ("CubeAtPosotion 1 GameVictoryPending");
                return;
            }
            else if (StageManager.GetInstance().CheckLose())
            {
                GameLosePending();
				if(trace)
					Debug.Log ("CubeAtPosotion 1 GameLosePending");
				Debug.Log ("CubeAtPosotion   CheckLose  TRUE");
                return;
            }

            // The match time is stamped only when the board settles without ending the game.
            lastMatchTime = DateTime.Now;
        }
        // Every path that reaches here reschedules the can-switch check from frame 0.
        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
		if(trace)
        {
            Debug.Log("CubeAtPosotion  leave");
        }
    }

    /// <summary>
    /// Stores the super power block position. Only the Y value is exposed, through
    /// SuperPowerBlockPosY.
    /// </summary>
    public void NotifySuperPowerBlockPos(int xCo, int yCo)
    {
        _superPowerBlockPosX = xCo;
        _superPowerBlockPosy = yCo;
    }

    public int SuperPowerBlockPosY {
        get {
            return _superPowerBlockPosy;
        }
    }

    /// <summary>
    /// Does nothing when the game is not playing or the text is empty. Otherwise it spawns a label
    /// on _powerPanel at the given local position, at z -10 and zero starting scale, with depth
    /// 100, an 80-unit rise, and 0.4 seconds each for entry and hold.
    /// </summary>
    public void ShowGameTextAt(float xCo,float yCo,string str)
    {
        if(!_gamePlaying)
		{
            return;
        }
        if (!str.Equals(string.Empty))
        {
            GameObject gotext = (GameObject)Instantiate(gameTextPrefab);
            gotext.transform.parent = _powerPanel.transform;
            gotext.transform.localScale = new Vector3(0, 0, 0);
            gotext.transform.localPosition = new Vector3(xCo,yCo, -10.0f);

            LabelUpInDownOut labelScript = gotext.GetComponent(typeof(LabelUpInDownOut)) as LabelUpInDownOut;
            labelScript.LabelText = str;
            labelScript.Depth = 100;
            labelScript.InYOffsetPos = 80;
            labelScript.InTime = 0.4f;
            labelScript.LastTime = 0.4f;
        }
    }

    /// <summary>
    /// Spawns a ComboTextBg sprite at depth 34 and a label at depth 35, so the text draws above its
    /// background. The label holds for 0.55 seconds against the sprite's 0.4.
    /// </summary>
    public void ShowGameText(string str)
    {
        if(!_gamePlaying)
		{
            return;
        }
		Debug.Log("ShowGameText  enter str=" + str);
        if (!str.Equals(string.Empty))
        {
            GameObject gotext = (GameObject)Instantiate(victorySpritePrefab);
            gotext.transform.parent = _powerPanel.transform;
            gotext.transform.localScale = new Vector3(0, 0, 0);
            // The panel's own local offset is subtracted, so the text lands at (320,420) in the
            // panel's parent space. For example, a panel at (0,-100) gives a local position of
            // (320,520).
            gotext.transform.localPosition = new Vector3(320-_powerPanel.transform.localPosition.x, 420-_powerPanel.transform.localPosition.y, -10.0f);
			
			LabelUpInDownOut labelScript;
				
			SpriteUpInDownOut1 spriteScript = gotext.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			spriteScript.SpriteName = "ComboTextBg";
			spriteScript.Depth = 34;
			spriteScript.InYOffsetPos = 1;
			spriteScript.InTime = 0.4f;
			spriteScript.LastTime = 0.4f;

			gotext = (GameObject)Instantiate(gameTextPrefab);
            gotext.transform.parent = _powerPanel.transform;
            gotext.transform.localScale = new Vector3(0, 0, 0);
            gotext.transform.localPosition = new Vector3(320-_powerPanel.transform.localPosition.x, 420-_powerPanel.transform.localPosition.y, -10.0f);
			
            labelScript = gotext.GetComponent(typeof(LabelUpInDownOut)) as LabelUpInDownOut;
            labelScript.LabelText = str;
            labelScript.Depth = 35;
            labelScript.InYOffsetPos = 80;
            labelScript.InTime = 0.4f;
            labelScript.LastTime = 0.55f;
        }
    }
}
