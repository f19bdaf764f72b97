/*
 * Finds one special piece at a board coordinate and has it handle its own removal, and spawns the
 * visual and sound effects that go with such hits, as part of the GameEngine class. Most
 * WithTarget methods branch on the shared _userCubesReflection flag: they either scan allCubes for
 * the first piece whose previous position and kind both match, or read the single cell of the
 * cubesTypeReflection and cubesScriptReflection grids after checking the coordinates against row
 * and colum. A few methods ignore the flag and always scan. The effect methods instantiate a
 * prefab under the game panel at a world position, and some also play a sound.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Always scans allCubes and ignores the grid flag. It destroys only the first piece that was
	/// last at (xCo, yCo) and that reports IsUFOCube. If no piece matches, nothing happens.
	/// </summary>
	private void GrowUFOWithTarget(int xCo, int yCo)
	{
		// A piece's GameCube component is found with GetComponent for every visited object, so the
		// cost grows with the number of pieces on the board.
		foreach(GameObject cubeGameObject in allCubes)
		{
			GameCube cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
			// Positions are compared with GetPrevX and GetPrevY, which are the piece's previous
			// coordinates. Coordinates outside the board simply match nothing on this path.
			if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsUFOCube())
			{
				cube.DestroyMeByPower(false);
				break;
			}
		}
	}
	
	/// <summary>
	/// Destroys a bug piece at (xCo, yCo). The shape here is shared by most methods below: list
	/// scan when the grid flag is off, single-cell grid lookup when it is on.
	/// </summary>
	private void DestroyBugWithTarget(int xCo, int yCo)
	{
		// With the flag off, the coordinates are matched against each piece's previous position.
		// With it on, they index the grids directly.
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsBugCube())
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			// The grids are indexed [x, y], with x bounded by row and y by colum. Out-of-range
			// input returns quietly before any indexing. For example, with row 9, xCo 9 returns
			// here.
			if (xCo < 0 || xCo >= row)
			{
				return;
			}
			
			if (yCo < 0 || yCo >= colum)
			{
				return;
			}
			
			// A cell counts as occupied only when its type entry is positive and it also holds a
			// script reference. A zero or negative type, or a null script, is treated as empty.
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if(cube.IsBugCube())
				{
					cube.DestroyMeByPower(false);
				}
			}
		}
	}

	/// <summary>
	/// Destroys a piece at the target only if it is both a diamond cube and chained. An unchained
	/// diamond cube at the same spot is left untouched.
	/// </summary>
	private void DestroyCloudKeyWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				// Both conditions must hold together on the list path as well, so the two branches
				// apply the same rule.
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsDiamondCube() && cube.IsChained())
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsDiamondCube() && cube.IsChained())
				{
	  				cube.DestroyMeByPower(false); 
				}
			}
		
		}
	}

	/// <summary>
	/// Destroys the piece at the target only if its raw cube type equals 6 and it reports
	/// IsCloudChained. Any other type at that cell is ignored.
	/// </summary>
	private void DestroyCloudCube6WithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				// The type is compared by value here and again in the grid branch, so both
				// branches must be changed together if that value changes.
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.GetCubeType() == 6 && cube.IsCloudChained())
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.GetCubeType() == 6 && cube.IsCloudChained())
				{
					cube.DestroyMeByPower(false); 
				}
			}

		}
	}

	/// <summary>
	/// Destroys a piece at the target that reports IsMusked. In the grid branch the explicit return
	/// after destruction has the same effect as falling off the end of the method.
	/// </summary>
	private void DestroyMuskWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsMusked())
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

		}
		else
		{
			if (xCo < 0 || xCo >=  row)
			{
				return;
			}
			
			if (yCo < 0 || yCo >=  colum)
			{
				return;
			}
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsMusked())
				{
					cube.DestroyMeByPower(false);  
					return;
				}
			}
		}
	}

	/// <summary>
	/// Always scans allCubes regardless of the grid flag, destroying the first mushroom piece last
	/// seen at (xCo, yCo).
	/// </summary>
	private void DestroyMushroomWithTarget(int xCo, int yCo)
	{
		GameCube cube;
		foreach(GameObject cubeGameObject in allCubes)
		{
			cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
			if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsMushroomCube())
			{
				cube.DestroyMeByPower(false);
				break;
			}
		}

	}

	/// <summary>
	/// Destroys a pig piece at the target, playing a sound effect just before the destruction in
	/// both branches. No sound plays when there is no pig.
	/// </summary>
	private void DestroyPigWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsPigCube())
				{
					// The second argument passed here is the VIEW_WINDOW_MOVE_INIT_SPEED constant,
					// not a literal like the other PlaySE calls in this file.
					MusicManager.GetInstance().PlaySE(21, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsPigCube())
				{
					MusicManager.GetInstance().PlaySE(21, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
					cube.DestroyMeByPower(false);  
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys a candy pot at the target only when IsCandyPotOfCubeType accepts the given
	/// cubeType, so a hit of a non-matching type leaves the pot in place.
	/// </summary>
	private void DestroyCandyPotWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				// The kind check and the type check are both required on this path too, keeping it
				// consistent with the grid branch.
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsCandyPotCube() && cube.IsCandyPotOfCubeType(cubeType))
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0  && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsCandyPotCube() && cube.IsCandyPotOfCubeType(cubeType))
				{
					cube.DestroyMeByPower(false);  
				}
			}
		}
	}

	/// <summary>
	/// Destroys a drifting bottle at the target when it accepts cubeType. It calls
	/// DestroyMeDriftingBottle with that type rather than DestroyMeByPower, so the bottle receives
	/// the hitting type.
	/// </summary>
	private void DestroyDriftingBottleWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsDriftingBottleCube() && cube.IsDriftingBottleCubeType(cubeType))
				{
					// The break stops at the first match, so at most one bottle reacts to a single
					// hit.
					cube.DestroyMeDriftingBottle(cubeType);
					break;
				}
			}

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
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsDriftingBottleCube() && cube.IsDriftingBottleCubeType(cubeType))
				{
					cube.DestroyMeDriftingBottle(cubeType);  
					return;
				}
			}
		}
	}

	/// <summary>
	/// Destroys a two-light piece at the target. The cubeType argument is accepted, but neither
	/// branch reads it.
	/// </summary>
	private void DestroyTwoLightWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsTwoLightCube() )
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsTwoLightCube() )
				{
					cube.DestroyMeByPower(false);  
				}
			}
		}
	}

	/// <summary>
	/// Destroys a hat piece at the target only when IsHatOfCubeType accepts cubeType, through the
	/// same list-or-grid selection as the other methods.
	/// </summary>
	private void GrowHatWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsHatCube() && cube.IsHatOfCubeType(cubeType))
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsHatCube() && cube.IsHatOfCubeType(cubeType))
				{
					cube.DestroyMeByPower(false);  
					return;
				}
			}
		}
	}

	/// <summary>
	/// Passes cubeType to the windmill's own DestroyMeWindmill instead of DestroyMeByPower. Any
	/// windmill at the target is selected, with no type filter before the call.
	/// </summary>
	private void GrowWindmillWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsWindmillCube())
				{
					// Only the first windmill whose previous position matches receives the call.
					cube.DestroyMeWindmill(cubeType);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsWindmillCube())
				{
					cube.DestroyMeWindmill(cubeType);  
					return;
				}
			}
		}
	}

	/// <summary>
	/// Destroys a candy box at the target. The cubeType argument is not used by either branch.
	/// </summary>
	private void DestroyCandyBoxWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsCandyBoxCube())
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsCandyBoxCube())
				{
					cube.DestroyMeByPower(false);  
				}
			}
		}
	}

	/// <summary>
	/// Destroys a foam piece at the target only when IsFoamOfCubeType accepts cubeType.
	/// </summary>
	private void DestroyFoamWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsFoamCube() && cube.IsFoamOfCubeType(cubeType))
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsFoamCube() && cube.IsFoamOfCubeType(cubeType))
				{
					cube.DestroyMeByPower(false);  
				}
			}
		}
	}

	/// <summary>
	/// Destroys a fixed foam piece at the target, checked with IsFoamCubeFix and without any type
	/// filter, so cubeType is unused.
	/// </summary>
	private void DestroyFoamFixWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsFoamCubeFix())
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsFoamCubeFix())
				{
					cube.DestroyMeByPower(false);  
				}
			}
		}
	}

	/// <summary>
	/// Destroys a soap piece at the target using the same list-or-grid selection.
	/// </summary>
	private void DestroySoapWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsSoapCube())
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsSoapCube())
				{
					cube.DestroyMeByPower(false);  
				}
			}
		}
	}

	/// <summary>
	/// Destroys a fire piece at the target. cubeType is accepted but not read.
	/// </summary>
	private void DestroyFireWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsFireCube())
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsFireCube())
				{
					cube.DestroyMeByPower(false);  
				}
			}
		}
	}

	/// <summary>
	/// Destroys a cloud wall piece at the target using the same list-or-grid selection.
	/// </summary>
	private void DestroyCloudWallWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			GameCube cube;
			foreach(GameObject cubeGameObject in allCubes)
			{
				cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
				if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsCloudWallCube())
				{
					cube.DestroyMeByPower(false);
					break;
				}
			}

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
			
			if (cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo] != null)
			{
				GameCube cube = cubesScriptReflection[xCo,yCo];
				if (cube.IsCloudWallCube())
				{
					cube.DestroyMeByPower(false);  
				}
			}
		}
	}

	/// <summary>
	/// Always scans allCubes and destroys the first piece at the target whose raw cube type equals
	/// 745.
	/// </summary>
	private void DestroyBallWithTarget(int xCo, int yCo)
	{
		GameCube cube;
		foreach(GameObject cubeGameObject in allCubes)
		{
			cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
			if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.GetCubeType() == 745 )
			{
				cube.DestroyMeByPower(false);
				break;
			}
		}
	}

	/// <summary>
	/// Always scans allCubes and hands direction to the sail boat's DestroyMeSailBoat, so the
	/// boat's reaction can depend on where the hit came from.
	/// </summary>
	private void DestroySailBoatWithTarget(int xCo, int yCo, int direction)
	{
		GameCube cube;
		foreach(GameObject cubeGameObject in allCubes)
		{
			cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
			if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsSailBoatCube())
			{
				cube.DestroyMeSailBoat(direction);
				break;
			}
		}
	}

	/// <summary>
	/// Always scans allCubes and calls DestroyMeDarts, which takes no arguments, on the first darts
	/// piece at the target.
	/// </summary>
	private void DestroyDartsWithTarget(int xCo, int yCo)
	{
		GameCube cube;
		foreach(GameObject cubeGameObject in allCubes)
		{
			cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
			if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsDartsCube())
			{
				cube.DestroyMeDarts();
				break;
			}
		}
	}

	/// <summary>
	/// Always scans allCubes and destroys the first enemy piece at the target.
	/// </summary>
	private void DestroyEnemyWithTarget(int xCo, int yCo)
	{
		GameCube cube;
		foreach(GameObject cubeGameObject in allCubes)
		{
			cube = cubeGameObject.GetComponent(typeof(GameCube)) as GameCube;
			// Objects without a GameCube component are skipped here instead of being dereferenced.
			if(cube == null)
			{
				continue;
			}
			if( cube.GetPrevX() == xCo && cube.GetPrevY() == yCo && cube.IsEnemyCube())
			{
				cube.DestroyMeByPower(false);
				break;
			}
		}
	}

	/// <summary>
	/// Count of gather bullets in flight. The setter stores any value without clamping.
	/// </summary>
	public int FlyingGatherBulletNum
	{
		get{return flyingGatherBulletNum;}
		set{flyingGatherBulletNum = value;}
	}
	
	/// <summary>
	/// True while either counter is positive. A zero or negative count counts as nothing flying, so
	/// both counters must drop to zero or below for this to report false.
	/// </summary>
	public bool HaveGatherBulletFlying()
	{
		return flyingGatherBulletNum > 0 || flyingGatherBulletSpriteNum > 0;	
	}

	public bool HaveGatherBulletSpriteFlying()
	{
		return flyingGatherBulletSpriteNum > 0;	
	}

	/// <summary>
	/// A separate count for sprite bullets, which feeds both HaveGatherBulletFlying and
	/// HaveGatherBulletSpriteFlying.
	/// </summary>
	public int FlyingGatherBulletSpriteNum
	{
		get{return flyingGatherBulletSpriteNum;}
		set{flyingGatherBulletSpriteNum = value;}
	}

	/// <summary>
	/// Spawns the mud downgrade effect centred on a tile and plays its sound. The two border and
	/// sand effects below follow the same placement steps with their own prefab and sound.
	/// </summary>
	public void PlayMudowngradeEffect(Vector3 worldPos)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(mudDowngradePrefab);
		// Parenting to the game panel keeps the effect in the board's coordinate space, so it
		// moves with the panel.
		gameEffectObject.transform.parent = this._gamePanel.transform;
		// Setting localScale after parenting gives the effect the panel's scale instead of the
		// scale kept through the reparent.
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		// World position is set first, pushed 0.1 lower on z than the given point.
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
		// The half-tile offset is applied afterwards in the panel's local space. For example, with
		// tileWidth 80 and tileHeight 80, the effect moves 40 right and 40 up from worldPos. Doing
		// this before the world position is set would lose the offset.
		gameEffectObject.transform.localPosition = new Vector3( gameEffectObject.transform.localPosition.x + tileWidth/2, gameEffectObject.transform.localPosition.y + tileHeight/2, gameEffectObject.transform.localPosition.z );

		MusicManager.GetInstance().PlaySE(5, 100, 2);
	}

	/// <summary>
	/// Same placement as the mud effect but with the border prefab. It uses the same sound
	/// arguments as the flower and ice storm effects.
	/// </summary>
	private void PlayBorderDowngradeEffect(Vector3 worldPos)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(borderDowngradePrefab);
		gameEffectObject.transform.parent = this._gamePanel.transform;
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
		gameEffectObject.transform.localPosition = new Vector3( gameEffectObject.transform.localPosition.x + tileWidth/2, gameEffectObject.transform.localPosition.y + tileHeight/2, gameEffectObject.transform.localPosition.z );

		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	/// <summary>
	/// Same placement as the mud effect but with the sand prefab and a different sound.
	/// </summary>
	private void PlaySandDowngradeEffect(Vector3 worldPos)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(DestroySandEffectPrefab);
		gameEffectObject.transform.parent = this._gamePanel.transform;
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
		gameEffectObject.transform.localPosition = new Vector3( gameEffectObject.transform.localPosition.x + tileWidth/2, gameEffectObject.transform.localPosition.y + tileHeight/2, gameEffectObject.transform.localPosition.z );
		
		MusicManager.GetInstance().PlaySE(20, 100, 3);
	}

	/// <summary>
	/// Uses a prefab held by the GameTopBannerView singleton. Unlike the downgrade effects, it
	/// applies no half-tile offset and plays no sound.
	/// </summary>
	public void PlayStarEffect(Vector3 worldPos)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(GameTopBannerView.GetInstance().gatherStarPrefab);
		gameEffectObject.transform.parent = this._gamePanel.transform;
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
	}

	/// <summary>
	/// Always spawns the base pot break effect, then adds a cover break effect chosen by potType.
	/// The sound plays once at the end either way.
	/// </summary>
	public void PlayCandyPotBreakEffect(Vector3 worldPos, int potType)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(candyPotBreakPrefab);
		gameEffectObject.transform.parent = this._gamePanel.transform;
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);

		// Only potType 1 to 6 add a cover effect. Any other value, such as 0 or 7, leaves just the
		// base break effect. Reusing the variable does not remove the first effect from the scene.
		switch(potType)
		{
		case 1:
		{
			gameEffectObject = (GameObject)Instantiate(candyPotCoverBreakPrefab1);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 2:
		{
			gameEffectObject = (GameObject)Instantiate(candyPotCoverBreakPrefab2);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 3:
		{
			gameEffectObject = (GameObject)Instantiate(candyPotCoverBreakPrefab3);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 4:
		{
			gameEffectObject = (GameObject)Instantiate(candyPotCoverBreakPrefab4);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 5:
		{
			gameEffectObject = (GameObject)Instantiate(candyPotCoverBreakPrefab5);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 6:
		{
			gameEffectObject = (GameObject)Instantiate(candyPotCoverBreakPrefab6);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		}
		
		// Played after the switch, so the sound comes with every pot break regardless of potType.
		MusicManager.GetInstance().PlaySE(52, 100, 4);
	}

	public void PlayTwoLightBreakEffect(Vector3 worldPos, int potType)
	{
	}

	/// <summary>
	/// Spawns the flower downgrade effect at worldPos, without the half-tile offset, and plays a
	/// sound.
	/// </summary>
	public void PlayFlowerDowngradeEffect(Vector3 worldPos)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(flowerDowngradePrefab);
		gameEffectObject.transform.parent = this._gamePanel.transform;
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
		
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	/// <summary>
	/// Spawns the ice storm effect at worldPos and plays the same sound arguments as the flower
	/// effect.
	/// </summary>
	public void PlayIceStormEffect(Vector3 worldPos)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(iceStormEffectPrefab);
		gameEffectObject.transform.parent = this._gamePanel.transform;
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
		
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	/// <summary>
	/// Spawns the spread ice break effect with no sound.
	/// </summary>
	public void PlaySpreadIceBreakEffect(Vector3 worldPos)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(spreadIceBreakPrefab);
		gameEffectObject.transform.parent = this._gamePanel.transform;
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
	}

	/// <summary>
	/// Spawns the foam downgrade effect with no sound.
	/// </summary>
	public void PlayFoamDowngradeEffect(Vector3 worldPos)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(downgradeFoamPrefab);
		gameEffectObject.transform.parent = this._gamePanel.transform;
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
	}
	
	/// <summary>
	/// Uses the same prefab as PlayFoamDowngradeEffect, so fixed and plain foam downgrades look
	/// identical.
	/// </summary>
	public void PlayFoamFixDowngradeEffect(Vector3 worldPos)
	{
		GameObject gameEffectObject = (GameObject)Instantiate(downgradeFoamPrefab);
		gameEffectObject.transform.parent = this._gamePanel.transform;
		gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
		gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
	}

	/// <summary>
	/// Spawns one foam destruction effect chosen by cubeType, with no sound.
	/// </summary>
	public void PlayFoamDestroyEffect(Vector3 worldPos, int cubeType)
	{
		// Case 0 uses the normal prefab and cases 1 to 6 use their numbered prefabs. Any other
		// cubeType spawns nothing.
		switch(cubeType)
		{
		case 0:
		{
			GameObject gameEffectObject = (GameObject)Instantiate(destroyFoamEffectNormalPrefab);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 1:
		{
			GameObject gameEffectObject = (GameObject)Instantiate(destroyFoamEffect1Prefab);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 2:
		{
			GameObject gameEffectObject = (GameObject)Instantiate(destroyFoamEffect2Prefab);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 3:
		{
			GameObject gameEffectObject = (GameObject)Instantiate(destroyFoamEffect3Prefab);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 4:
		{
			GameObject gameEffectObject = (GameObject)Instantiate(destroyFoamEffect4Prefab);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 5:
		{
			GameObject gameEffectObject = (GameObject)Instantiate(destroyFoamEffect5Prefab);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		case 6:
		{
			GameObject gameEffectObject = (GameObject)Instantiate(destroyFoamEffect6Prefab);
			gameEffectObject.transform.parent = this._gamePanel.transform;
			gameEffectObject.transform.localScale = new Vector3(1, 1, 1);
			gameEffectObject.transform.position = new Vector3( worldPos.x, worldPos.y, worldPos.z - 0.1f);
			break;
		}
		}
	}
}
