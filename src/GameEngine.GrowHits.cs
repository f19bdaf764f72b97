/*
 * Spawns the pieces that special cubes launch and applies hits to special cubes on the board, all
 * as members of the shared GameEngine. Gather bullets come from one prefab. Each is placed at a
 * world position under the game panel's parent, aimed at the first banner slot whose gather type
 * matches, and given a sprite. Power pieces are placed on the panel at a cell's local position and
 * handed a direction or a target cube. The Try/Can methods check a cell against the window bounds,
 * background walls and the cube found there. Each Grow...WithTarget method finds the cube at a
 * cell through the cubesScriptReflection grid, or by scanning allCubes when _userCubesReflection
 * is false, and acts only if that cube is the matching kind.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Launches count gather bullets from cubePos toward the top banner. The bullet script does the
	/// flight, so this method only configures each bullet, and xCo decides its LeftFlag.
	/// </summary>
	public void BirthDriftingBottleBulletRandom(int xCo,int yCo,Vector3 cubePos,int count,int cType)
	{
		// The stage does not collect this item, so no bullet is made whatever count is.
		if (!StageManager.GetInstance().IsGatherDriftingBottle())
		{
			return;
		}
		for (int i=0;i<count;i++)
		{
			// Each pass builds one independent bullet, so a count of 0 or less spawns nothing.
			GameObject bulletObj = GameObject.Instantiate (gatherCandyBulletPrefab) as GameObject;
			// The parent is set before the position, so the world position below is applied in the
			// final hierarchy, outside the game panel itself.
			bulletObj.transform.parent = _gamePanel.transform.parent;
			bulletObj.name = "GatherDriftingBottleBullet";
			bulletObj.transform.position = cubePos;
			// The world position comes from cubePos first; then only local z is lowered by 10 and
			// local x and y are kept, e.g. a local z of 0 becomes -10.
			bulletObj.transform.localPosition = new Vector3(bulletObj.transform.localPosition.x,bulletObj.transform.localPosition.y,bulletObj.transform.localPosition.z - 10);
			// Reparenting keeps the world transform by adjusting local scale, so scale is reset to
			// 1 afterwards.
			bulletObj.transform.localScale = new Vector3 (1, 1, 1);

			GatherCandyBulletScript scripts = bulletObj.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
			
			// Takes the first of the four banner slots whose gather type is 960. If no slot
			// matches, targetTransform keeps whatever value the prefab gave it.
			if (StageManager.GetInstance().GetGatherType(1) == 960)
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			}else if (StageManager.GetInstance().GetGatherType(2) == 960)
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			}else if (StageManager.GetInstance().GetGatherType(3) == 960)
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			}else if (StageManager.GetInstance().GetGatherType(4) == 960)
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			}

			scripts.cubeType = 960;
			scripts.Output = 1;
			// Side by column: xCo 0 to 3 gives false and 5 or more gives true. Exactly 4 is a coin
			// flip, because Random.Range(1,3) with int arguments returns 1 or 2.
			if (xCo < 4)
			{
				scripts.LeftFlag = false;
			}else if (xCo == 4)
			{
				scripts.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
			}else{
				scripts.LeftFlag = true;
			}
			
			// The prefab needs a child named s that carries a UISprite. Depth 200 makes NGUI draw
			// it above widgets of lower depth.
			UISprite spr = bulletObj.transform.FindChild("s").GetComponent(typeof(UISprite)) as UISprite;
			spr.spriteName = "CubeDriftingBottleGather";
			spr.depth = 200;
		}
	}

	/// <summary>
	/// Creates one sail boat power piece on the game panel at cell (xCo,yCo) and passes direction
	/// to it. Movement is left to SailBoatPowerPiece.
	/// </summary>
	public void BirthSailBoatBulletRandom(int xCo,int yCo,int direction)
	{


		GameObject powerObj = Instantiate(sailBoatPowerPiecePrefab) as GameObject;
		// Power pieces sit under the game panel itself, so GetCubePosition's panel-local
		// coordinates put them straight on the cell.
		powerObj.transform.parent = _gamePanel.transform;
		powerObj.transform.localScale = new Vector3(1,1,1);
		
		powerObj.transform.localPosition = GetCubePosition(xCo,yCo);
		SailBoatPowerPiece spScripts = powerObj.GetComponent(typeof(SailBoatPowerPiece)) as SailBoatPowerPiece;
		spScripts.SetDirection(direction);
		// The sail boat, spider, ax and carriage pieces made here all get the name powerTag.
		powerObj.name = "powerTag";



	}

	/// <summary>
	/// Places a spider bullet at the cell. direction is -1 when the caller omits it, and the piece
	/// also gets its starting cell through SetThisXY.
	/// </summary>
	public void BirthSpiderBullet(int xCo,int yCo,int direction = -1)
	{


		GameObject powerObj = Instantiate(spiderBulletPrefab) as GameObject;
		powerObj.transform.parent = _gamePanel.transform;
		powerObj.transform.localScale = new Vector3(1,1,1);
		
		powerObj.transform.localPosition = GetCubePosition(xCo,yCo);
		SpiderBulletScript spScripts = powerObj.GetComponent(typeof(SpiderBulletScript)) as SpiderBulletScript;
		spScripts.SetDirection(direction);
		spScripts.SetThisXY(xCo,yCo);
		powerObj.name = "powerTag";



	}


	/// <summary>
	/// Uses the same placement as the other power pieces. The ax piece gets both a direction and
	/// its starting cell.
	/// </summary>
	public void BirthAxBulletRandom(int xCo,int yCo,int direction)
	{
		GameObject powerObj = Instantiate(axPowerPiecePrefab) as GameObject;
		powerObj.transform.parent = _gamePanel.transform;
		powerObj.transform.localScale = new Vector3(1,1,1);
		
		powerObj.transform.localPosition = GetCubePosition(xCo,yCo);
		AxBulletScript axScripts = powerObj.GetComponent(typeof(AxBulletScript)) as AxBulletScript;
		axScripts.SetDirection(direction);

		axScripts.SetThisXY(xCo,yCo);
		powerObj.name = "powerTag";
	}

	/// <summary>
	/// Turns the cube at (xCo,yCo) into type 959 and reports the change. Rows below
	/// _currentWindowStartRow or at row or above, and columns outside 0 to colum-1, return false
	/// without touching anything.
	/// </summary>
	public bool TryToChangeCubeToAx(int xCo,int yCo)
	{
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}

		// Scans every cube linearly, matching on the cube's last recorded coordinates; only the
		// first match is acted on.
		foreach (GameObject cube1 in allCubes) 
		{
			GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
			if (cube.GetLastX() == xCo && cube.GetLastY() == yCo)
			{
				// A non-normal target cube is left unchanged and the call reports false.
				if (cube.IsNonNormalTargetCube())
				{
					return false;
				}
				cube.ChangeCubeType(959);
				// The notification carries the cube's own COX/COY coordinates, the new type and
				// the cube itself.
				NotifyCubeTypeChanged(cube.GetCOX(),cube.GetCOY(),959,cube);
				return true;
			}
		}
		return true;
	}

	/// <summary>
	/// Runs the same bounds and special-cube checks as TryToChangeCubeToAx. Instead of changing the
	/// type, it enables the chain spider on the matched cube with cLife.
	/// </summary>
	public bool TryToChangeCubeToSpider(int xCo,int yCo,int cLife,int mLife)
	{
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		
		foreach (GameObject cube1 in allCubes) 
		{
			GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
			if (cube.GetLastX() == xCo && cube.GetLastY() == yCo)
			{
				if (cube.IsNonNormalTargetCube())
				{
					return false;
				}
				cube.EnableChainSpider(cLife);
				return true;
			}
		}
		return true;
	}


	/// <summary>
	/// Checks only the bounds and the background wall at the cell. It does not look at which cube
	/// is there, so an empty cell inside the window returns true.
	/// </summary>
	public bool CanAxMoveToCube(int xCo,int yCo)
	{
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		
		if (StageManager.GetInstance().BackgroundWallNoBg(xCo,yCo))
		{
			return false;
		}
		
		return true;
		
	}

	/// <summary>
	/// 实型上判定方块类型
	/// </summary>
	/// <returns><c>true</c>, if set to cube was caned, <c>false</c> otherwise.</returns>
	/// <param name="xCo">X co.</param>
	/// <param name="yCo">Y co.</param>
	public bool CanAxSetToCube(int xCo,int yCo)
	{
		// The lowest allowed row is the current window start, not 0, so rows outside the window
		// are rejected.
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		
		if (StageManager.GetInstance().BackgroundWallNoBg(xCo,yCo))
		{
			return false;
		}
		
		// The cell must hold a cube whose last coordinates match. An in-bounds cell with no such
		// cube falls through to false.
		foreach (GameObject cube1 in allCubes) 
		{
			GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
			if (cube.GetLastX() == xCo && cube.GetLastY() == yCo)
			{
				if (cube.IsNonNormalTargetCube())
				{
					return false;
				}
				return true;
			}
		}
		
		return false;
		
	}

	/// <summary>
	/// Applies the same rule as CanAxSetToCube: inside the window, no background wall, and holding
	/// a cube that is not a non-normal target.
	/// </summary>
	public bool CanSpiderSetToCube(int xCo,int yCo)
	{
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		
		if (StageManager.GetInstance().BackgroundWallNoBg(xCo,yCo))
		{
			return false;
		}
		
		foreach (GameObject cube1 in allCubes) 
		{
			GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
			if (cube.GetLastX() == xCo && cube.GetLastY() == yCo)
			{
				if (cube.IsNonNormalTargetCube())
				{
					return false;
				}
				return true;
			}
		}
		
		return false;
		
	}

	/// <summary>
	/// Fires up to count darts from the source cell, each toward a randomly picked cell. A pick
	/// whose cell holds no cube is skipped, so fewer than count darts can appear.
	/// </summary>
	public void BirthDartsBulletRandom(int xCo,int yCo,int count)
	{

		for (int i=0;i<count;i++)
		{
			int xTemp,yTemp;
			// The picker returns the target cell through out parameters, and that cell indexes
			// cubesScriptReflection directly.
			GetARandomFruitForDarts(out xTemp,out yTemp);


			if (cubesScriptReflection[xTemp,yTemp] == null)
			{
				continue;
			}

			GameObject powerObj = Instantiate(dartsBulletPrefab) as GameObject;
			powerObj.transform.parent = _gamePanel.transform;
			powerObj.transform.localScale = new Vector3(1,1,1);
			
			// The dart starts at the source cell, not the target. Local z is lowered by 10 after
			// the panel-local position is set.
			powerObj.transform.localPosition = GetCubePosition(xCo,yCo);
			powerObj.transform.localPosition = new Vector3(powerObj.transform.localPosition.x,powerObj.transform.localPosition.y,powerObj.transform.localPosition.z - 10);
			DartsPowerBullet dtScripts = powerObj.GetComponent(typeof(DartsPowerBullet)) as DartsPowerBullet;
			

			dtScripts.SetTargetCube(cubesScriptReflection[xTemp,yTemp]);
			dtScripts.SetThisXY(xCo,yCo);
			// The target cube is flagged after it is handed to the dart, and the flag stays set on
			// that cube.
			cubesScriptReflection[xTemp,yTemp].DartsTargetted = true;
		}
	}

	/// <summary>
	/// Follows the same flow as the darts, with the crossbow picker, prefab, script and
	/// CrossBowTargetted flag.
	/// </summary>
	public void BirthCrossBowBulletRandom(int xCo,int yCo,int count)
	{
		
		for (int i=0;i<count;i++)
		{
			int xTemp,yTemp;
			GetARandomFruitForCrossBow(out xTemp,out yTemp);
			
			
			if (cubesScriptReflection[xTemp,yTemp] == null)
			{
				continue;
			}
			
			GameObject powerObj = Instantiate(crossBowBulletPrefab) as GameObject;
			powerObj.transform.parent = _gamePanel.transform;
			powerObj.transform.localScale = new Vector3(1,1,1);
			
			powerObj.transform.localPosition = GetCubePosition(xCo,yCo);
			powerObj.transform.localPosition = new Vector3(powerObj.transform.localPosition.x,powerObj.transform.localPosition.y,powerObj.transform.localPosition.z - 10);
			CrossBowBulletScript cbScripts = powerObj.GetComponent(typeof(CrossBowBulletScript)) as CrossBowBulletScript;
			
			
			cbScripts.SetTargetCube(cubesScriptReflection[xTemp,yTemp]);
			cbScripts.SetThisXY(xCo,yCo);
			cubesScriptReflection[xTemp,yTemp].CrossBowTargetted = true;
		}
	}

	/// <summary>
	/// Places one carriage power piece at the cell with the given direction, set up the same way as
	/// the sail boat piece.
	/// </summary>
	public void BirthCarriageBulletRandom(int xCo,int yCo,int direction)
	{
		
		GameObject powerObj = Instantiate(carriagePowerPiecePrefab) as GameObject;
		powerObj.transform.parent = _gamePanel.transform;
		powerObj.transform.localScale = new Vector3(1,1,1);
		
		powerObj.transform.localPosition = GetCubePosition(xCo,yCo);
		CarriagePowerPiece spScripts = powerObj.GetComponent(typeof(CarriagePowerPiece)) as CarriagePowerPiece;
		spScripts.SetDirection(direction);
		powerObj.name = "powerTag";
	}


	/// <summary>
	/// Works like the drifting bottle method, but for pigs. It runs only when the stage gathers
	/// pigs, aims at the slot whose gather type is 65 and shows the CubePigGather sprite.
	/// </summary>
	public void BirthPigBulletRandom(int xCo,int yCo,Vector3 cubePos,int count,int cType)
	{
		if (!StageManager.GetInstance().IsGatherPig())
		{
			return;
		}
		for (int i=0;i<count;i++)
		{
			GameObject bulletObj = GameObject.Instantiate (gatherCandyBulletPrefab) as GameObject;
			bulletObj.transform.parent = _gamePanel.transform.parent;
			bulletObj.name = "GatherPigBullet";
			bulletObj.transform.position = cubePos;
			bulletObj.transform.localPosition = new Vector3(bulletObj.transform.localPosition.x,bulletObj.transform.localPosition.y,bulletObj.transform.localPosition.z - 10);
			bulletObj.transform.localScale = new Vector3 (1, 1, 1);
			
			
			GatherCandyBulletScript scripts = bulletObj.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
			
			if (StageManager.GetInstance().GetGatherType(1) == 65)
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			}else if (StageManager.GetInstance().GetGatherType(2) == 65)
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			}else if (StageManager.GetInstance().GetGatherType(3) == 65)
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			}else if (StageManager.GetInstance().GetGatherType(4) == 65)
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			}
			
			scripts.cubeType = 65;
			scripts.Output = 1;
			if (xCo < 4)
			{
				scripts.LeftFlag = false;
			}else if (xCo == 4)
			{
				scripts.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
			}else{
				scripts.LeftFlag = true;
			}
			
			UISprite spr = bulletObj.transform.FindChild("s").GetComponent(typeof(UISprite)) as UISprite;
			spr.spriteName = "CubePigGather";
			spr.depth = 200;
		}
	}

	public void BirthANormalCubeBulletRandom(int xCo,int yCo,Vector3 cubePos,int cType)
	{
		// No bullet is made for cube types the stage does not gather. Type 751 is excluded even
		// when it is gathered.
		if (!StageManager.GetInstance().IsCubeTypeInGather(cType) || cType == 751)
		{
			return;
		}
		
		for (int i=0;i<1;i++)
		{
			GameObject bulletObj = GameObject.Instantiate (gatherCandyBulletPrefab) as GameObject;
			bulletObj.transform.parent = _gamePanel.transform.parent;
			bulletObj.name = "GatherCubeBullet";
			bulletObj.transform.position = cubePos;
			bulletObj.transform.localPosition = new Vector3(bulletObj.transform.localPosition.x,bulletObj.transform.localPosition.y,bulletObj.transform.localPosition.z - 10);
			bulletObj.transform.localScale = new Vector3 (1, 1, 1);
			
			GatherCandyBulletScript scripts = bulletObj.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;


			// The slot is matched against cType itself, so each gathered type flies to its own
			// banner slot. With no match, targetTransform is left unchanged.
			if (cType == StageManager.GetInstance().GetGatherType(1))
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			}else if (cType == StageManager.GetInstance().GetGatherType(2))
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			}else if (cType == StageManager.GetInstance().GetGatherType(3))
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			}else if (cType == StageManager.GetInstance().GetGatherType(4))
			{
				scripts.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			}


			scripts.cubeType = cType;
			scripts.Output = 1;
			if (xCo < 4)
			{
				scripts.LeftFlag = false;
			}else if (xCo == 4)
			{
				scripts.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
			}else{
				scripts.LeftFlag = true;
			}
			
			UISprite spr = bulletObj.transform.FindChild("s").GetComponent(typeof(UISprite)) as UISprite;
			// The sprite name is built from the type, e.g. a cType of 12 gives Cube12Gather.
			spr.spriteName = "Cube" + cType + "Gather";
			spr.depth = 200;
			
		}
	}

	/// <summary>
	/// Makes up to three honey bullets from the source cell toward random cells and skips picks
	/// with no cube. FlyingHoneyNum goes up once for each bullet actually created.
	/// </summary>
	public void GrowHoneyRandom(int xCo,int yCo)
	{
		for (int i=0;i<3;i++)
		{
			int xTemp,yTemp;
			GetARandomFruitForHoney(out xTemp,out yTemp);
			
			
			if (cubesScriptReflection[xTemp,yTemp] == null)
			{
				continue;
			}
			
			GameObject powerObj = Instantiate(honeyBulletPrefab) as GameObject;
			powerObj.transform.parent = _gamePanel.transform;
			
			powerObj.transform.localPosition = GetCubePosition(xCo,yCo);
			powerObj.transform.localPosition = new Vector3(powerObj.transform.localPosition.x,powerObj.transform.localPosition.y,powerObj.transform.localPosition.z - 10);
			HoneyBulletScript scripts = powerObj.GetComponent(typeof(HoneyBulletScript)) as HoneyBulletScript;
			// Bullet type 6 is passed to the script before the target cube is set.
			scripts.SetBulletType(6);
			scripts.SetTargetCube(cubesScriptReflection[xTemp,yTemp]);
			GameEngine.GetInstance().FlyingHoneyNum ++;
			
		}
		
	}

	private void GrowPumpkinWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			
		}
		else
		{
			// Coordinates outside the grid are ignored here rather than used as array indices.
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}

			// A cell counts as occupied only when its type entry is positive and a script is
			// stored. That script is then checked for the pumpkin kind.
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsPumpkinCube())
				{
					cube.DestroyMeByPower(false);
				}
			}
		}
	}

	private void GrowHoneyPotWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			
		}
		else
		{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			// Uses the same occupancy test as the pumpkin case, checking for the honey pot kind.
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsHoneyPotCube())
				{
					cube.DestroyMeByPower(false);
				}
			}
		}
	}

	
	private void GrowWasherWithTarget(int xCo,int yCo)
	{
		// Without the reflection grid, cubes are matched on their previous coordinates. This path
		// has no bounds check, since coordinates outside the grid match no cube.
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsWasherCube())
					{
						cube.DestroyMeByPower(false);
						// Only the first matching washer is destroyed; the scan stops there.
						return;
					}
				}
			}
		}else{
			// In the grid path, bounds start at 0, not at the window start used by the Try/Can
			// methods.
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsWasherCube())
				{
					cube.DestroyMeByPower(false);
					return;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Uses the same two-path lookup as the washer, for eggy cubes.
	/// </summary>
	private void GrowEggyWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsEggyCube())
					{
						cube.DestroyMeByPower(false);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsEggyCube())
				{
					cube.DestroyMeByPower(false);
					return;
				}
			}
			
		}
	}
	/// <summary>
	/// Uses the same two-path lookup for ball spot cubes, destroying the first match.
	/// </summary>
	private void GrowBallSpotWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsBallSpotCube())
					{
						cube.DestroyMeByPower(false);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsBallSpotCube())
				{
					cube.DestroyMeByPower(false);
					return;
				}
			}
			
		}
	}

	/// <summary>
	/// Uses the same two-path lookup for crossbow cubes.
	/// </summary>
	private void GrowCrossBowWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsCrossBowCube())
					{
						cube.DestroyMeByPower(false);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsCrossBowCube())
				{
					cube.DestroyMeByPower(false);
					return;
				}
			}
			
		}
	}

	/// <summary>
	/// Carriage cubes are destroyed through DestroyMeCarriage with the incoming direction, instead
	/// of DestroyMeByPower.
	/// </summary>
	private void GrowCarriageWithTarget(int xCo,int yCo,int direction)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsCarriageCube())
					{
						cube.DestroyMeCarriage(direction);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsCarriageCube())
				{
					cube.DestroyMeCarriage(direction);
					return;
				}
			}
			
		}
	}

	
	/// <summary>
	/// Uses the same two-path lookup for snow monster cubes.
	/// </summary>
	private void GrowSnowMonsterWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsSnowMonsterCube())
					{
						cube.DestroyMeByPower(false);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsSnowMonsterCube())
				{
					cube.DestroyMeByPower(false);
					return;
				}
			}
			
		}
	}

	/// <summary>
	/// Uses the same two-path lookup for eggy pot cubes.
	/// </summary>
	private void GrowEggyPotWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsEggyPotCube())
					{
						cube.DestroyMeByPower(false);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsEggyPotCube())
				{
					cube.DestroyMeByPower(false);
					return;
				}
			}
			
		}
	}

	
	/// <summary>
	/// Both lookup paths play sound effect 21 just before destroying a white mine.
	/// </summary>
	private void GrowMineWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsWhiteMineCube())
					{
						MusicManager.GetInstance().PlaySE(21);
						cube.DestroyMeByPower(false);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsWhiteMineCube())
				{
					MusicManager.GetInstance().PlaySE(21);
					cube.DestroyMeByPower(false);
					return;
				}
			}
			
		}
	}
	

	/// <summary>
	/// Hits a pan spread over several cells. A hit on a part flagged top, right or top-right is
	/// redirected one row and/or column lower to reach the base cell, e.g. a top-right part at
	/// (5,3) redirects to (4,2). Each redirect lowers a coordinate, so the recursion ends.
	/// </summary>
	public void GrowPanWithTarget(int xCo,int yCo,int cubeType)
	{

		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsPanTopCube())
					{
						// A top part is redirected one row down, to the cell that holds the pan's
						// base.
						GrowPanWithTarget(xCo - 1,yCo,cubeType);
						return;
					}else if (cube.IsPanRightCube())
					{
						GrowPanWithTarget(xCo,yCo - 1,cubeType);
						return;
					}else if (cube.IsPanTopRightCube())
					{
						GrowPanWithTarget(xCo - 1,yCo - 1,cubeType);
						return;
					}else{
                        // At the base cell, the cube is destroyed only when it is a pan of
                        // cubeType. Any other cube at those coordinates lets the scan continue.
                        if (cube.IsPanCube() && cube.IsPanOfCubeType(cubeType))
                        {
                            cube.DestroyMeByPower(true);
                            return;
                        }
                    }
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsPanTopCube())
				{
					// The grid path redirects the same way, and its bounds check stops a redirect
					// that goes below 0.
					GrowPanWithTarget(xCo - 1,yCo,cubeType);
					return;
				}else if (cube.IsPanRightCube())
				{
					GrowPanWithTarget(xCo,yCo - 1,cubeType);
					return;
				}else if (cube.IsPanTopRightCube())
				{
					GrowPanWithTarget(xCo - 1,yCo - 1,cubeType);
					return;
				}else{
                    if (cube.IsPanCube() && cube.IsPanOfCubeType(cubeType))
                    {
                        cube.DestroyMeByPower(true);
                        return;
                    }
                }
			}
			
		}
	}

	/// <summary>
	/// Bowling cubes are destroyed with true passed to DestroyMeByPower, as for pans and bears; the
	/// single-kind targets above pass false.
	/// </summary>
	public void GrowBowlingWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsBowlingCubeAll())
					{
						cube.DestroyMeByPower(true);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsBowlingCubeAll())
				{
					cube.DestroyMeByPower(true);
					return;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Uses the same two-path lookup for every bear cube part.
	/// </summary>
	public void GrowBearWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsBearCubeAll())
					{
						cube.DestroyMeByPower(true);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsBearCubeAll())
				{
					cube.DestroyMeByPower(true);
					return;
				}
			}
			
		}
	}
	
	



	/// <summary>
	/// Uses the same two-path lookup for flower cubes.
	/// </summary>
	private void GrowFlowerWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsFlowerCube())
					{
						cube.DestroyMeByPower(false);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsFlowerCube())
				{
					cube.DestroyMeByPower(false);
					return;
				}
			}
			
		}
	}



	/// <summary>
	/// Uses the same two-path lookup for ice heart cubes.
	/// </summary>
	private void GrowIceHeartWithTarget(int xCo,int yCo)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsIceHeartCube())
					{
						cube.DestroyMeByPower(false);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsIceHeartCube())
				{
					cube.DestroyMeByPower(false);
					return;
				}
			}
			
		}
	}

	/// <summary>
	/// Ax cubes take the hit direction through DestroyMeAx, in both lookup paths.
	/// </summary>
	private void GrowAXWithTarget(int xCo,int yCo,int direction)
	{
		if (!_userCubesReflection)
		{
			foreach (GameObject cube1 in allCubes) 
			{
				GameCube cube = cube1.GetComponent(typeof(GameCube)) as GameCube;
				if (cube.GetPrevX() == xCo && cube.GetPrevY() == yCo)
				{
					if (cube.IsAXCube())
					{
						cube.DestroyMeAx(direction);
						return;
					}
				}
			}
		}else{
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsAXCube())
				{
					cube.DestroyMeAx(direction);
					return;
				}
			}
			
		}
	}
	



}
