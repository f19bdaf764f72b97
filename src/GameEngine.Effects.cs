/*
 * Spawns one-shot effect prefabs under the game panel, with matching sound effects, when obstacles
 * drop, break or weaken. It also passes a hit on one cell to every obstacle handler in turn. It
 * keeps three per-cell records current: _cubeData, _data, and the paired
 * cubesTypeReflection/cubesScriptReflection arrays, updated as pieces are born, move, change type
 * or are destroyed. CanSlideFromLeft, CanSlideFromRight and DoNotHaveCubesAbove call each other to
 * decide whether a piece may come in diagonally. Cells are indexed [x, y], with x in 0..row-1 and
 * y in 0..colum-1.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Every effect here is placed the same way. It is instantiated, parented to _gamePanel, and
	/// its local scale is forced to 1 so the panel's scale does not shrink or grow it. It is then
	/// placed at the given world point, pulled SPEED_FACTOR_ACC along z. This variant plays no
	/// sound.
	/// </summary>
	public void PlayFoamFixDestroyEffect(Vector3 worldPos) {
		GameObject newEff;
		
		// The prefab must be a GameObject; otherwise the cast yields null and the next line
		// throws.
		newEff = Instantiate(destroyFoamFixPrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		// The world position is assigned after parenting, so the effect lands exactly on worldPos
		// whatever the panel's own transform is.
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}

	/// <summary>
	/// Same prefab and placement as PlayMushroomDowngradeEffect, but without the half-tile offset
	/// and without a sound.
	/// </summary>
	public void PlayMushroomDowngradeEffect1(Vector3 worldPos) {
		GameObject newEff; 
		
		newEff = Instantiate(mushroomDowngradePrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}

	public void PlayMushroomDowngradeEffect(Vector3 worldPos) {
		GameObject newEff; 
		
		newEff = Instantiate(mushroomDowngradePrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		// Shifts the effect by half a tile on x and y in the panel's local space and keeps the z
		// set above. For example, tileWidth 80 and tileHeight 60 move it by (40, 30).
		newEff.transform.localPosition = new Vector3 (newEff.transform.localPosition.x + tileWidth/2, newEff.transform.localPosition.y + tileHeight/2, newEff.transform.localPosition.z);
		
		// Only the first PlaySE argument differs between the effects in this file; the other two
		// are always VIEW_WINDOW_MOVE_INIT_SPEED and 4.
		MusicManager.GetInstance ().PlaySE (49, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	public void PlayBowlingBallDropEffect(Vector3 worldPos) {
		GameObject newEff;
		
		newEff = Instantiate(bowlingBallDropPrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		
		MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	public void PlayBowlingBreakEffect(Vector3 worldPos) {
		GameObject newEff;
		
		newEff = Instantiate(bowlingBreakPrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		
		MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	public void PlayTwoLightBreakEffect(Vector3 worldPos) {
		GameObject newEff;
		
		newEff = Instantiate(twoLightBreakPrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);

		MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	/// <summary>
	/// Levels 1 to 5 each pick the prefab with the same number. Level 6 and any other value, such
	/// as 0, a negative number or 7, fall through to prefab 6. The sound plays whatever the level.
	/// </summary>
	public void PlayDriftingBottleDowngradeEffect(Vector3 worldPos, int lv) {
		GameObject newEff; 

		switch (lv) {
		case 1:
			newEff = Instantiate(driftingBottleDowngradePrefab1) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 2:
			newEff = Instantiate(driftingBottleDowngradePrefab2) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 3:
			newEff = Instantiate(driftingBottleDowngradePrefab3) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 4:
			newEff = Instantiate(driftingBottleDowngradePrefab4) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 5:
			newEff = Instantiate(driftingBottleDowngradePrefab5) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 6:
		default:
			newEff = Instantiate(driftingBottleDowngradePrefab6) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		}
		MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	public void PlayDriftingBottleBreakEffect(Vector3 worldPos) {
		GameObject newEff;
		
		newEff = Instantiate(driftingBottleBreakPrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);

		MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	/// <summary>
	/// The level maps to the prefab suffixes in reverse order. Level 1 picks _6, level 2 picks _5,
	/// and so on up to level 5, which picks _2. Level 6 and every unlisted value pick _1.
	/// </summary>
	public void PlayPanDropEffect(Vector3 worldPos, int lv) {
		GameObject newEff; 

		switch (lv) {
		case 1:
			newEff = Instantiate(panDropEffectPrefab_6) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 2:
			newEff = Instantiate(panDropEffectPrefab_5) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 3:
			newEff = Instantiate(panDropEffectPrefab_4) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 4:
			newEff = Instantiate(panDropEffectPrefab_3) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 5:
			newEff = Instantiate(panDropEffectPrefab_2) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		case 6:
		default:
			newEff = Instantiate(panDropEffectPrefab_1) as GameObject;
			newEff.transform.parent = _gamePanel.transform;
			newEff.transform.localScale = new Vector3 (1, 1, 1);
			newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
			break;
		}
		MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	public void PlayPanBreakEffect(Vector3 worldPos) {
		GameObject newEff;
		
		newEff = Instantiate(panBreakEffectPrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	public void PlayBearDropEffect(Vector3 worldPos) {
		GameObject newEff;
		
		newEff = Instantiate(bearDropEffectPrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);

		MusicManager.GetInstance ().PlaySE (52, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	public void PlayEggyDowngradeEffect(Vector3 worldPos) {
	}

	public void PlayEnemyDowngradeEffect(Vector3 worldPos) {
		GameObject newEff;
		
		newEff = Instantiate(enemyDowngradePrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
				MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);

	}

	public void PlaySnowEffect(Vector3 worldPos) {
		GameObject newEff;
		
		newEff = Instantiate(snowDowngradePrefab) as GameObject;
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
	}

	/// <summary>
	/// Only magicIndex 1 or 2 produces anything; any other value returns before instantiating, so
	/// neither an effect nor a sound is played.
	/// </summary>
	public void PlayPiggyDowngradeEffect(Vector3 worldPos, int magicIndex) {
		GameObject newEff;
		
		if (magicIndex == 1) {
			newEff = Instantiate(piggyDowngradePrefab1) as GameObject;
		} else if (magicIndex == 2) {
			newEff = Instantiate(piggyDowngradePrefab2) as GameObject;
		} else {
			return;
		}
		newEff.transform.parent = _gamePanel.transform;
		newEff.transform.localScale = new Vector3 (1, 1, 1);
		newEff.transform.position = new Vector3 (worldPos.x,worldPos.y, worldPos.z - SPEED_FACTOR_ACC);
		
		MusicManager.GetInstance ().PlaySE (45, VIEW_WINDOW_MOVE_INIT_SPEED, 4);
	}

	/// <summary>
	/// Cells outside the range are ignored, including rows below _currentWindowStartRow, so rows
	/// under the current window start are never hit. Each handler is then called for the same cell,
	/// in a fixed order. Only the sail boat, AX and carriage handlers receive direction. Only the
	/// pan, foam, fire, candy box, candy pot, drifting bottle, two-light, hat and windmill handlers
	/// receive cubeType.
	/// </summary>
	private void CheckDestroyTypeWall(int xCo, int yCo, int cubeType, int direction)
	{
		if (xCo < _currentWindowStartRow
		    || xCo >= row) {
			return;
		}
		if (yCo < 0
		    || yCo >= colum) {
			return;
		}

		DestroyEnemyWithTarget (xCo, yCo);
		DestroyBallWithTarget (xCo, yCo);

		DestroySailBoatWithTarget (xCo, yCo, direction);
		DestroyDartsWithTarget (xCo, yCo);
		DestroyBugWithTarget (xCo, yCo);
	
		DestroyPigWithTarget (xCo, yCo);

		GrowMineWithTarget (xCo, yCo);
		GrowFlowerWithTarget (xCo, yCo);
		GrowIceHeartWithTarget (xCo, yCo);
		GrowAXWithTarget (xCo, yCo, direction);
		GrowUFOWithTarget (xCo, yCo);
		GrowWasherWithTarget (xCo, yCo);
		GrowEggyWithTarget (xCo, yCo);
		GrowBallSpotWithTarget (xCo, yCo);
		GrowEggyPotWithTarget (xCo, yCo);
		GrowCrossBowWithTarget (xCo, yCo);
		GrowCarriageWithTarget (xCo, yCo, direction);
		GrowSnowMonsterWithTarget (xCo, yCo);
		GrowBowlingWithTarget(xCo, yCo);
		GrowBearWithTarget (xCo, yCo);
		GrowPanWithTarget (xCo, yCo, cubeType);
		GrowPumpkinWithTarget (xCo, yCo);
		GrowHoneyPotWithTarget (xCo, yCo);
		
		DestroyMushroomWithTarget (xCo, yCo);
		DestroyFoamWithTarget (xCo, yCo, cubeType);
		DestroyFireWithTarget (xCo, yCo, cubeType);
		DestroyCandyBoxWithTarget (xCo, yCo, cubeType);
		DestroyCandyPotWithTarget (xCo, yCo, cubeType);
		DestroyDriftingBottleWithTarget (xCo, yCo, cubeType);
		DestroyTwoLightWithTarget (xCo, yCo, cubeType);

		GrowHatWithTarget (xCo, yCo, cubeType);
		GrowWindmillWithTarget (xCo, yCo, cubeType);

		DestroyCloudKeyWithTarget (xCo, yCo);
		DestroyCloudCube6WithTarget (xCo, yCo);
		DestroyCloudWallWithTarget (xCo, yCo);

		DestroyMuskWithTarget (xCo, yCo);
	}

	private void UpdateCubeObject(int xCo, int yCo)
	{
	}

	/// <summary>
	/// Clears the _cubeData slot only if it still holds this exact cube. A different cube that
	/// already took the cell is left in place. Out-of-range coordinates are silently ignored.
	/// </summary>
	public void NotifyFalling(int xCo, int yCo, GameObject cube)
	{
		if (xCo < 0
		    || xCo >= row) {
			return;
		}
		if (yCo < 0
		    || yCo >= colum) {
			return;
		}

		if (cube.Equals(_cubeData[xCo, yCo])) {
			_cubeData[xCo, yCo] = null;
		}
	}

	/// <summary>
	/// Marks the cell -1 in _data whichever cube is passed. There is no bounds check, so
	/// out-of-range coordinates throw IndexOutOfRangeException.
	/// </summary>
	public void NotifyDestroying(int xCo, int yCo, GameObject cube)
	{
		_data[xCo, yCo] = -1;
	}

	void birthOneCube(int colum)
	{
	}
	
	void birthOneCubeDo(int colum)
	{
	}

	/// <summary>
	/// Adding does not check for duplicates, so the same object can appear in fallingCubes more
	/// than once.
	/// </summary>
	void AddFalling(GameObject obj)
	{
		fallingCubes.Add(obj);
	}

	/// <summary>
	/// Remove takes out only the first occurrence, so an object added twice stays listed once after
	/// one call.
	/// </summary>
	void RemoveFalling(GameObject obj)
	{
		if (fallingCubes.Contains(obj)) {
			fallingCubes.Remove(obj);
		}
	}

	/// <summary>
	/// Returns true when a piece may enter (x, y) from the diagonal cell (x+1, y+1). Both cells
	/// must be free of background walls and fixed cubes. The diagonal cell must also hold a cube or
	/// have one able to reach it, which is when DoNotHaveCubesAbove returns false. The upper bounds
	/// stop at row-2 and colum-2 so that x+1 and y+1 stay on the board. For example, with row 9,
	/// x=8 returns false at once.
	/// </summary>
	private bool CanSlideFromRight(int xCo, int yCo)
	{
		if (xCo < 0) {
			return false;
		}
		if (xCo >= row-1) {
			return false;
		}
		if (yCo < 0) {
			return false;
		}
		if (yCo >= colum-1) {
			return false;
		}
		
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo)
		    || IsCubeFixed(xCo, yCo)) {
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo+1, yCo+1)
		    || IsCubeFixed(xCo+1, yCo+1)) {
			return false;
		}
		if (DoNotHaveCubesAbove (xCo+1, yCo+1)) {
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Mirror of CanSlideFromRight using the diagonal cell (x+1, y-1). Requiring y &gt;= 1 keeps
	/// y-1 at 0 or above, and y may reach colum-1 because the neighbour lies to the lower y side.
	/// </summary>
	private bool CanSlideFromLeft(int xCo, int yCo)
	{
		if (xCo < 0) {
			return false;
		}
		if (xCo >= row-1) {
			return false;
		}
		if (yCo < 1) {
			return false;
		}
		if (yCo >= colum) {
			return false;
		}
		
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo)
		    || IsCubeFixed(xCo, yCo)) {
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo+1, yCo-1)
		    || IsCubeFixed(xCo+1, yCo-1)) {
			return false;
		}
		if (DoNotHaveCubesAbove (xCo+1, yCo-1)) {
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Returns true only when cell (x, y) is empty and nothing can reach it. It scans rows x+1 and
	/// up in the same column. An out-of-range cell returns false, the same answer as "a piece can
	/// arrive".
	/// </summary>
	private bool DoNotHaveCubesAbove(int xCo, int yCo)
	{
		int tempBackgroundRow, tempBackgroundColum;
		bool printLog = false;

		if (printLog) {
			Debug.Log ("DoNotHaveCubesAbove   enter [" + xCo + "," + yCo + "]");
		}
		if (xCo < 0) {
			return false;
		}
		if (xCo >= row) {
			return false;
		}
		if (yCo < 0) {
			return false;
		}
		if (yCo >= colum) {
			return false;
		}

		// If StageManager maps the cell one row up through its out parameters and that mapped cell
		// holds a fallable cube, a piece can still come in, so the answer is false.
		if (StageManager.GetInstance ().BackgroundFrameVolumOut (xCo + 1, yCo, out tempBackgroundRow, out tempBackgroundColum)) {
			if (IsFallableCube (tempBackgroundRow, tempBackgroundColum)) {
				return false;
			}
		}

		// A wall or fixed cube at the queried cell itself gives false, while the same obstacle
		// higher up in the loop gives true.
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo)
		    || IsCubeFixed(xCo, yCo)) {
			if (printLog) {
				Debug.Log ("DoNotHaveCubesAbove  FALSE  wall block");
			}
			return false;
		}
		if (HaveCubeWithTargetExChained(xCo, yCo)) {
			if (printLog) {
				Debug.Log ("DoNotHaveCubesAbove  FALSE  HaveCubeWithTarget");
			}
			return false;
		}

		// Walks upward one row at a time. For example, with (3,y) queried, (4,y) empty and (5,y) a
		// wall, and no cubes, mapped fallable cells or diagonal feeds, the loop returns true at
		// rowIndex 5.
		for(int rowIndex=xCo+1; rowIndex<row; rowIndex++) {

			if (HaveCubeWithTargetExChained(rowIndex, yCo)) {
				if (printLog) {
					Debug.Log ("DoNotHaveCubesAbove  HaveCubeWithTarget [" + rowIndex + "," + yCo + "]");
				}
				return false;
			}
			
			if (StageManager.GetInstance ().BackgroundFrameVolumOut (rowIndex + 1, yCo, out tempBackgroundRow, out tempBackgroundColum)) {
				if (IsFallableCube (tempBackgroundRow, tempBackgroundColum)) {
					return false;
				}
			}

			// A wall or fixed cube seals the column, so nothing above it can fall into the queried
			// cell.
			if (StageManager.GetInstance().BackgroundBlockWall(rowIndex, yCo)
			    || IsCubeFixed(rowIndex, yCo)) {
				return true;
			}

			// An empty cell that can still be fed diagonally means a piece may come down later.
			// This call recurses into DoNotHaveCubesAbove only at rows greater than rowIndex, so
			// the recursion always climbs and ends at row.
			if (CanSlideFromLeft(rowIndex, yCo) || CanSlideFromRight(rowIndex, yCo)) {
				if (printLog) {
					Debug.Log ("DoNotHaveCubesAbove  FALSE  CanSlideFromLeft or right");
				}
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Clears both reflection slots only when the cell is marked occupied and its stored GameCube
	/// belongs to this cube. A stale notice for a cell already taken by another cube changes
	/// nothing. There is no bounds check on xCo and yCo.
	/// </summary>
	public void NotifyDestroyCubes(int xCo, int yCo, GameObject cube)
	{
		bool printLog = false;

		if (xCo == 0 && yCo == 1) {
			printLog = false;
		}
		if (xCo == 0 && yCo == 6) {
			printLog = false;
		}
		if (printLog) {
			Debug.Log ("NotifyDestroyCubes  [" + xCo + "," + yCo + "]   enter  cubesTypeReflection[xCo,yCo]=" + cubesTypeReflection[xCo,yCo]);
		}

		// The type test comes first, so the cast and .gameObject are reached only for occupied
		// slots. This relies on every slot with a positive type also holding a script.
		if (cubesTypeReflection[xCo, yCo] > 0
		    && cube.Equals ((cubesScriptReflection [xCo, yCo] as GameCube).gameObject)) {
			if (printLog) {
				Debug.Log ("NotifyDestroyCubes  [" + xCo + "," + yCo + "] set to null");
			}
			cubesTypeReflection [xCo, yCo] = 0;
			cubesScriptReflection [xCo, yCo] = null;
		}
		if (printLog) {
			Debug.Log ("NotifyDestroyCubes  [" + xCo + "," + yCo + "]   leave  cubesTypeReflection[xCo,yCo]=" + cubesTypeReflection[xCo,yCo]);
		}
	}
	
	/// <summary>
	/// Overwrites both slots unconditionally. The cube must carry a GameCube, since a positive type
	/// with a null script would make NotifyDestroyCubes and IsDiamondCube throw when they read it.
	/// </summary>
	public void NotifyCubeBirth(GameObject cube, int cubeType, int xCo, int yCo)
	{
		bool printLog = false;
		
		if (xCo == 0 && yCo == 1) {
			printLog = false;
		}
		if (xCo == 0 && yCo == 6) {
			printLog = false;
		}
		
		if (printLog) {
			Debug.Log ("NotifyCubeBirth  [" + xCo + "," + yCo + "] set to cube" + "  row="+row);
		}
		cubesTypeReflection [xCo, yCo] = cubeType;
		cubesScriptReflection [xCo, yCo] = cube.GetComponent (typeof(GameCube)) as GameCube;
	}

	public void NotifyMoveCubes(int lastX, int lastY, GameObject cube, int cubeType, int xCo, int yCo)
	{
		bool printLog = false;

		if (xCo == 0 && yCo == 1) {
			printLog = false;
		}
		if (xCo == 0 && yCo == 6) {
			printLog = false;
		}

		// Negative lastX or lastY means there is no previous cell to release. The old slot is
		// cleared only if it still belongs to this cube, so a cube that already moved into it is
		// kept. Upper bounds are not checked.
		if (lastX >= 0
		    && lastY >= 0
		    && cubesTypeReflection[lastX, lastY] > 0
		    && cube.Equals ((cubesScriptReflection [lastX, lastY] as GameCube).gameObject)) {
			if (printLog) {
				Debug.Log ("NotifyMoveCubes  [" + lastX + "," + lastY + "] set to null");
			}
			cubesTypeReflection [lastX, lastY] = 0;
			cubesScriptReflection [lastX, lastY] = null;
		}

		if (printLog) {
			Debug.Log ("NotifyMoveCubes  [" + xCo + "," + yCo + "] set to cube");
		}
		// The new cell is written unconditionally, replacing whatever occupant was recorded there.
		cubesTypeReflection [xCo, yCo] = cubeType;
		cubesScriptReflection [xCo, yCo] = cube.GetComponent (typeof(GameCube)) as GameCube;

		if (printLog) {
			Debug.Log ("NotifyMoveCubes  leave  [" + xCo + "," + yCo + "]  cubesTypeReflection[xCo,yCo]=" + cubesTypeReflection[xCo,yCo]);

		}
	}

	/// <summary>
	/// Updates only the type slot and keeps the script reference. Setting 0 or below makes
	/// NotifyDestroyCubes and IsDiamondCube treat the cell as empty even though the script is still
	/// stored.
	/// </summary>
	public void NotifyCubeTypeChange(int xCo, int yCo, GameObject cube, int cubeType)
	{
		bool printLog = false;
		
		if (xCo == 0 && yCo == 1) {
			printLog = false;
		}
		if (xCo == 0 && yCo == 6) {
			printLog = false;
		}
		
		if (printLog) {
			Debug.Log ("NotifyCubeTypeChange  [" + xCo + "," + yCo + "] set to cube");
		}
		cubesTypeReflection [xCo, yCo] = cubeType;
	}
	
	/// <summary>
	/// Reads _cubeData, which is kept separately from the reflection arrays. Returns null for
	/// out-of-range or empty cells.
	/// </summary>
	public GameCube GetCubeScriptWithTarget(int xCo, int yCo)
	{
		if (xCo < 0
		    || xCo >= row) {
			return null;
		}
		if (yCo < 0
		    || yCo >= colum) {
			return null;
		}

		if (_cubeData[xCo, yCo] == null) {
			return null;
		}
		
		GameCube cube = _cubeData[xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
		return cube;
	}

	/// <summary>
	/// Performs the same lookup as GetCubeScriptWithTarget and returns the cube's GameCube without
	/// changing it.
	/// </summary>
	public GameCube ResetRotateCubeScriptWithTarget(int xCo, int yCo)
	{
		if (xCo < 0
		    || xCo >= row) {
			return null;
		}
		if (yCo < 0
		    || yCo >= colum) {
			return null;
		}
		
		if (_cubeData[xCo, yCo] == null) {
			return null;
		}
		
		GameCube cube = _cubeData[xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
		return cube;
	}
	
	/// <summary>
	/// True only for an in-range cell holding a cube that is not moving, not being destroyed and
	/// not fixed.
	/// </summary>
	private bool CubeValid(int xCo, int yCo)
	{
		if (xCo < 0
		    || xCo >= row) {
			return false;
		}
		if (yCo < 0
		    || yCo >= colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) {
			return false;
		}
		
		GameCube cube = _cubeData[xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
		
		
		if (cube.IsMoving()
		    || cube.IsDestroying()) {
			return false;
		}
		if (cube.IsFixedCube()) {
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Reads the reflection arrays rather than _cubeData, and rows below _currentWindowStartRow
	/// count as outside.
	/// </summary>
	private bool IsDiamondCube(int xCo, int yCo)
	{
		if (xCo < _currentWindowStartRow) {
			return false;
		}
		if (xCo >= row) {
			return false;
		}
		if (yCo < 0
		    || yCo >= colum) {
			return false;
		}

		if (cubesTypeReflection[xCo, yCo] <= 0) {
			return false;
		}
		GameCube cube = cubesScriptReflection [xCo, yCo];
		// Rejects a stored cube whose own coordinates disagree with the slot, for example one
		// registered here that now reports another cell.
		if (cube.GetCOX () != xCo
		    || cube.GetCOY () != yCo) {
			return false;
		}
		if (cube.IsMoving()) {
			return false;
		}
		// Only a cube whose GetCubeType returns exactly 64 counts; every other type, including
		// moving ones rejected above, gives false.
		if (cube.GetCubeType () == 64) {
			return true;
		}
		
		return false;
	}

}
