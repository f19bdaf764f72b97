/*
 * Handles what happens on the board when a tile is destroyed, and launches flying bullets and
 * collectibles. NotifyCubeDestroyed clears the cell and passes the last hit position to
 * NotifyMudDestroyed. That method first chips the borders around the cell, then lowers mud or sand
 * by one level; if neither was present, the caller marks the background gold. The cube is then
 * removed, the column above falls, neighbouring walls are checked and a switch check is queued.
 * Layered obstacles keep StageManager's level data and the NGUI sprite names in step. The Birth,
 * Grow and gather methods instantiate bullet prefabs at a tile, aim them at chosen cubes or at
 * banner slots, and count many of them in FlyingBeansNum.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GameEngine : MonoBehaviour 
{
	/// <summary>
	/// Lowers the right-side border at (xCo, yCo) by one level. Out-of-range coordinates return at
	/// once. The destroy flag is set before any level is tested, so a cell with no border still
	/// gets flagged. Level 1 drops to 0 and its sprite object is destroyed; levels 2 to 4 switch to
	/// the sprite of the next lower level.
	/// </summary>
	public void NotifyBorderDestroyedRight(int xCo, int yCo)
	{
		if(xCo < 0 || xCo > row)
		{
			return;
		}
		
		if(yCo < 0 || yCo > colum)
		{
			return;
		}

		// While this flag stays true, later calls for the same cell stop here, so one border loses
		// at most one level however often it is notified.
		if(_backgroundFrameBorderRightDestroyFlag[xCo, yCo])
		{
			return;
		}
		_backgroundFrameBorderRightDestroyFlag[xCo, yCo] = true;
		
		// Every branch returns, so a call removes at most one level. For example, a border at
		// level 3 fails the level-1 and level-2 tests, is set to level 2 and is shown as
		// CubeBlockBorder2.
		if(StageManager.GetInstance().BackgroundFrameBorderRight1(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderRight0(xCo, yCo);
			
			UISprite us = (UISprite)_backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite));
			// The effect position is taken from the sprite before the object is destroyed.
			PlayBorderDowngradeEffect(us.transform.position);
			UnityEngine.Object.Destroy(us.gameObject);
			
			return;
		}
		else if(StageManager.GetInstance().BackgroundFrameBorderRight2(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderRight1(xCo, yCo);
			
			UISprite us = (UISprite)_backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite));
			us.spriteName = "CubeBlockBorder1";
			PlayBorderDowngradeEffect(us.transform.position);
			
			return;
		}
		else if(StageManager.GetInstance().BackgroundFrameBorderRight3(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderRight2(xCo, yCo);
			
			UISprite us = (UISprite)_backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite));
			us.spriteName = "CubeBlockBorder2";
			PlayBorderDowngradeEffect(us.transform.position);
			
			return;
		}
		else if(StageManager.GetInstance().BackgroundFrameBorderRight4(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderRight3(xCo, yCo);
			
			UISprite us = (UISprite)_backgroundFrameBorderRight[xCo, yCo].GetComponent(typeof(UISprite));
			us.spriteName = "CubeBlockBorder3";
			PlayBorderDowngradeEffect(us.transform.position);
			
			return;
		}
	}

	/// <summary>
	/// Returns true when mud or sand in this cell lost a level and false otherwise.
	/// NotifyCubeDestroyed uses that result to decide whether the cell turns gold. Mud is tested
	/// before sand and every mud branch returns, so sand in the same cell is damaged only once no
	/// mud level matches.
	/// </summary>
	public bool NotifyMudDestroyed(int xCo, int yCo)
	{
		// The four border calls cover the right and bottom borders stored at this cell plus those
		// stored at (xCo, yCo-1) and (xCo+1, yCo). They run before, and regardless of, the mud and
		// sand checks, so borders are chipped even when this method returns false.
		NotifyBorderDestroyedRight(xCo, yCo);
		NotifyBorderDestroyedBottom(xCo, yCo);
		NotifyBorderDestroyedRight(xCo, yCo-1);
		NotifyBorderDestroyedBottom(xCo+1, yCo);
		
		// Level-1 mud is removed outright. The sprite is hidden with alpha 0, a gather effect is
		// launched from its world position, StageManager marks the cell blank, and the object is
		// destroyed.
		if(StageManager.GetInstance().BackgroundMud1(xCo, yCo))
		{
			UISprite us = (UISprite)_backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite));
			us.spriteName = "CubeMud1";
			us.alpha = 0;
			us.MarkAsChanged();

			// Gather
			GetInstance().GatherWithTypeSprite(us.transform.position, 18);
			StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
			UnityEngine.Object.Destroy(us.gameObject);

			return true;
		}
		else if(StageManager.GetInstance().BackgroundMud2(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
			
			UISprite us = (UISprite)_backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite));
			us.spriteName = "CubeMud1";
			us.alpha = 1;
			us.MarkAsChanged();
			
			us.transform.localPosition = new Vector3(us.transform.localPosition.x, us.transform.localPosition.y, us.transform.localPosition.z);
			// Depth 11 is the same value ChangeBlockToMud gives new mud, so downgraded mud draws
			// on the same layer as freshly created mud.
			us.depth = 11;

			PlayMudowngradeEffect(us.transform.position);

			return true;
		}
		else if(StageManager.GetInstance().BackgroundMud3(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundMud2(xCo, yCo);
			
			UISprite us = (UISprite)_backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite));
			us.spriteName = "CubeMud2";
			us.alpha = 1;
			us.MarkAsChanged();

			us.transform.localPosition = new Vector3(us.transform.localPosition.x, us.transform.localPosition.y, us.transform.localPosition.z);
			us.depth = 11;

			PlayMudowngradeEffect(us.transform.position);;
			
			return true;
		}
		else if(StageManager.GetInstance().BackgroundMud4(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundMud3(xCo, yCo);

			UISprite us = (UISprite)_backgroundBlock[xCo, yCo].GetComponent(typeof(UISprite));
			us.spriteName = "CubeMud3";
			us.alpha = 1;
			us.MarkAsChanged();

			us.transform.localPosition = new Vector3(us.transform.localPosition.x, us.transform.localPosition.y, us.transform.localPosition.z);
			us.depth = 11;
			
			PlayMudowngradeEffect(us.transform.position);
			
			return true;
		}
		
		
		// Sand is reached only when no mud level matched. Level 2 becomes level 1 with the
		// CubeSand1 sprite.
		if(StageManager.GetInstance().BackgroundFrameSand2(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameSand1(xCo, yCo);
			
			UISprite us = (UISprite)_backgroundFrameSand[xCo, yCo].GetComponent(typeof(UISprite));
			us.spriteName = "CubeSand1";
			us.alpha = 1;
			us.MarkAsChanged();
			
			PlaySandDowngradeEffect(us.transform.position);
			
			return true;
		}
		else if(StageManager.GetInstance().BackgroundFrameSand1(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameSand0(xCo, yCo);

			UISprite us = (UISprite)_backgroundFrameSand[xCo, yCo].GetComponent(typeof(UISprite));

			PlaySandDowngradeEffect(us.transform.position);
			
			UnityEngine.Object.Destroy(_backgroundFrameSand[xCo, yCo]);
			// Nulling the slot makes it read as empty at once, instead of still holding a
			// reference to the destroyed object.
			_backgroundFrameSand[xCo, yCo] = null;

			
			// The banner's target display is refreshed only when sand is fully removed, not when
			// it is merely downgraded.
			GameTopBannerView.GetInstance().UpdateTargetObj();

			return true;
		}

		// Neither mud nor sand matched, although border damage has already been applied above.
		return false;
	}

	/// <summary>
	/// Handles obstacle effects at (lastX, lastY) and the board at (xCo, yCo). The order is fixed:
	/// clear the data cell, damage mud or sand or else mark gold, remove the cube, remove siblings,
	/// drop the column, check walls, then queue the switch check. checkWall false skips only the
	/// wall step.
	/// </summary>
	public void NotifyCubeDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY, bool checkWall = true)
	{
		// Zeroing _data first means every later step in this method sees the cell as empty.
		_data[xCo, yCo] = 0;
		
		GameCube gameCube = (GameCube)cube.GetComponent(typeof(GameCube));
		// If either last coordinate is out of range, both fall back to the cube's own cell. For
		// example, lastX = -1 with lastY = 3 becomes (xCo, yCo), not (xCo, 3).
		if(lastX < 0 || lastX > row)
		{
			lastX = xCo;
			lastY = yCo;
		}
		if(lastY < 0 || lastY > colum)
		{
			lastX = xCo;
			lastY = yCo;
		}

		// Cubes reporting IsNonCanDestroyMudCube skip both the obstacle damage and the gold
		// marking, but are still removed and still trigger the fall and wall checks below.
		if(gameCube.IsNonCanDestroyMudCube())
		{
			// contact mud cube
		}
		else
		{
			if(NotifyMudDestroyed(lastX, lastY))
			{
				// mud downgrade
			}
			else // gold here
			{
					// When no mud or sand was hit, the background at the last position is set to
					// gold. If a tile sprite exists there, it is tinted opaque white and, in
					// SJQMode, also switched to CubeBg4. MarkAsChanged makes NGUI redraw it.
					StageManager.GetInstance().SetBackgroundGold(lastX, lastY);
					
					if(_backgroundTileBlockSprite[lastX, lastY] != null)
					{
						if(SJQMode)
						{
							_backgroundTileBlockSprite[lastX,lastY].spriteName = "CubeBg4";
						}
						_backgroundTileBlockSprite[lastX, lastY].color = new Color(1,1,1,1);
						_backgroundTileBlockSprite[lastX, lastY].MarkAsChanged();
					}
			}
		}
		

		
		// The cube leaves allCubes before its siblings are removed and before the cubes above fall
		// into this cell.
		allCubes.Remove(cube);
		
		// remove sibling if needed
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
		
		// fall down if cube above
		FallOneLevel(xCo, yCo);
		
		if(checkWall)
		{
			// Each of the four neighbours of the last position is checked with the destroyed
			// cube's type and a direction code. x-1 gets 2, x+1 gets 1, y-1 gets 3 and y+1 gets 4.
			CheckDestroyTypeWall(lastX - 1, 	lastY, 		gameCube.GetCubeType(), 2);
			CheckDestroyTypeWall(lastX + 1, 	lastY, 		gameCube.GetCubeType(), 1);
			CheckDestroyTypeWall(lastX, 		lastY - 1, 	gameCube.GetCubeType(), 3);
			CheckDestroyTypeWall(lastX, 		lastY + 1, 	gameCube.GetCubeType(), 4);
		}
		
		// Set last, after every board change, so the pending switch check starts again from frame
		// index 0.
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}
	
	public void ShowOutputNumIncreaseEffect(GameCube cubeScript)
	{
	}
	
	public void IncreaseFruitsOutputWithTargetByTarget(int xCo, int yCo)
	{
	}
	
	public void IncreaseFruitsOutputWithTarget(int xCo, int yCo)
	{
	}

	/// <summary>
	/// Does nothing if the cell already has a background block. Otherwise it creates one under the
	/// background panel, scaled to one tile. yCo sets its x and xCo sets its y, at z 1.
	/// </summary>
	public void ChangeBlockToMud(int xCo, int yCo)
	{
		if(_backgroundBlock[xCo, yCo] != null)
		{
			return;
		}

		GameObject bk = UnityEngine.Object.Instantiate(cubeBackgroundPrefab) as GameObject;
		_backgroundBlock[xCo, yCo] = bk;
		
		bk.transform.parent = _backgroundPanel.transform;
		bk.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
		bk.transform.localPosition = new Vector3(yCo * tileWidth, xCo * tileHeight, 1);
		
		UISprite us = (UISprite)bk.GetComponent(typeof(UISprite));
		// Random.Range with integer bounds excludes the maximum, so this yields 1, 2 or 3, and the
		// default branch serves only as a fallback to level 1.
		switch(UnityEngine.Random.Range(1, 4))
		{
		case 1:
			us.spriteName = "CubeMud1";
			StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
			break;
		case 2:
			us.spriteName = "CubeMud2";
			StageManager.GetInstance().SetBackgroundMud2(xCo, yCo);
			break;
		case 3:
			us.spriteName = "CubeMud3";
			StageManager.GetInstance().SetBackgroundMud3(xCo, yCo);
			break;
		
		default:
			us.spriteName = "CubeMud1";
			StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
			break;
		}
		
		us.depth = 11;
	}

	/// <summary>
	/// Makes three attempts to launch a mud bullet from the source tile toward a block chosen by
	/// GetARandomBlockForMud. An attempt with no block is skipped, so fewer than three bullets may
	/// fly. These bullets are not added to FlyingBeansNum.
	/// </summary>
	public void BirthMudRandom(int xCo, int yCo)
	{
		GameObject tempCube;
		GameObject fruitBullet;
		for(int i=0; i<3; i++)
		{
			int targetXCo, targetYCo;
			tempCube = GetARandomBlockForMud(out targetXCo, out targetYCo);
			if(tempCube == null)
			{
				continue;
			}
			
			fruitBullet = (GameObject)UnityEngine.Object.Instantiate(mudBulletPrefab);
			fruitBullet.transform.parent = _gamePanel.transform;
			// The start position is the source tile's position with z lowered by 10. Every bullet
			// and effect in this file uses the same offset.
			fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
			fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
			
			MudBulletScript bulletScript = (MudBulletScript)fruitBullet.GetComponent(typeof(MudBulletScript));
			bulletScript.SetBulletType(LevelTargetConstant.TARGET_MUD_LEAF);
			bulletScript.SetTargetCube(tempCube);
			// The bullet receives both the target object and its grid coordinates.
			bulletScript.SetTargetCo(targetXCo, targetYCo);
		}
	}

	/// <summary>
	/// Tries every cell of the 3 by 3 square centred on (xCo, yCo), the centre included. A cell is
	/// skipped if it already holds any mud level, is a single wall, has no cube, holds a cube that
	/// refuses mud, or has no background block object. Each remaining cell gets one mud bullet
	/// launched from the centre tile.
	/// </summary>
	public void BirthMudAround(int xCo, int yCo)
	{
		GameObject fruitBullet;
		
		for(int i=xCo-1; i<=xCo+1; i++)
		{
			for(int j=yCo-1; j<=yCo+1; j++)
			{
				// The StageManager tests run before the array lookups, so wall and mud cells never
				// reach the _cubeData access.
				if(StageManager.GetInstance().BackgroundMudAll(i, j))
				{
					continue;
				}

				if(StageManager.GetInstance().BackgroundWallSingle(i, j))
				{
					continue;
				}
				
				if(_cubeData[i, j] == null)
				{
					continue;
				}
				
				GameCube targetCube = (GameCube)_cubeData[i, j].GetComponent(typeof(GameCube));
				if(targetCube.IsNonMudTargetCube())
				{
					continue;
				}
				
				if(_backgroundBlockObjs[i, j] == null)
				{
					continue;
				}
				
				fruitBullet = (GameObject)UnityEngine.Object.Instantiate(mudBulletPrefab);
				fruitBullet.transform.parent = _gamePanel.transform;
				fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
				fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
				
				MudBulletScript bulletScript = (MudBulletScript)fruitBullet.GetComponent(typeof(MudBulletScript));
				bulletScript.SetBulletType(LevelTargetConstant.TARGET_MUD_LEAF);
				bulletScript.SetTargetCube(_backgroundBlockObjs[i, j]);
				bulletScript.SetTargetCo(i, j);
			}
		}
	}

	/// <summary>
	/// Makes four attempts with GetARandomFruitForBeans, launching a pumpkin bullet at each target
	/// that has a cube script. Each bullet launched adds one to FlyingBeansNum.
	/// </summary>
	public void GrowPumpkingRandom(int xCo, int yCo)
	{
		GameObject fruitBullet;
		
		for(int i=0; i<4; i++)
		{
			int targetXCo, targetYCo;
			GetARandomFruitForBeans(out targetXCo, out targetYCo);
			// An empty script slot at the chosen coordinates skips this attempt without counting
			// it.
			if(cubesScriptReflection[targetXCo, targetYCo] == null)
			{
				continue;
			}
			
			fruitBullet = (GameObject)UnityEngine.Object.Instantiate(pumpkinBulletPrefab);
			fruitBullet.transform.parent = _gamePanel.transform;
			fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
			fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
			
			PumpkinBulletScript bulletScript = (PumpkinBulletScript)fruitBullet.GetComponent(typeof(PumpkinBulletScript));
			bulletScript.SetBulletType(LevelTargetConstant.TARGET_MUD_LEAF);
			bulletScript.SetTargetCube(cubesScriptReflection[targetXCo, targetYCo]);
			
			GetInstance().FlyingBeansNum ++;
		}
	}

	/// <summary>
	/// Creates one bullet named snowMonster at scale 1 under the game panel. Its position is
	/// GetCubePosition(700, 360) minus the panel's own local y. No target is set on its script.
	/// </summary>
	public void PlaySnowMonsterAttack()
	{
		GameObject fruitBullet;
		
		fruitBullet = (GameObject)UnityEngine.Object.Instantiate(snowMonsterBulletPrefab);
		fruitBullet.transform.parent = _gamePanel.transform;
		fruitBullet.transform.localScale = new Vector3(1, 1, 1);
		fruitBullet.transform.localPosition = GetCubePosition(700, 360) - new Vector3(0, fruitBullet.transform.parent.localPosition.y, 0);
		
		SnowMonsterBulletScript bulletScript = (SnowMonsterBulletScript)fruitBullet.GetComponent(typeof(SnowMonsterBulletScript));
		fruitBullet.name = "snowMonster";

	}

	/// <summary>
	/// Spawns a single fire-burst effect at the tile, with the usual z offset and no script set up.
	/// </summary>
	public void DisplayFireBurst(int xCo, int yCo)
	{
		GameObject fruitBullet;
		
		fruitBullet = (GameObject)UnityEngine.Object.Instantiate(fireBurstPrefab);
		fruitBullet.transform.parent = _gamePanel.transform;
		fruitBullet.transform.localScale = new Vector3(1, 1, 1);
		fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
		fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);		
		
	}

	/// <summary>
	/// Makes count attempts; zero or a negative count launches nothing. Each hit target is marked
	/// FireTargetted and each bullet adds one to FlyingBeansNum.
	/// </summary>
	public void GrowFireRandom(int xCo, int yCo, int count)
	{
		GameObject fruitBullet;
		
		for(int i=0; i<count; i++)
		{
			int targetXCo, targetYCo;
			GetARandomFruitForFire(out targetXCo, out targetYCo);
			if(cubesScriptReflection[targetXCo, targetYCo] == null)
			{
				continue;
			}
			
			fruitBullet = (GameObject)UnityEngine.Object.Instantiate(fireBulletPrefab);
			fruitBullet.transform.parent = _gamePanel.transform;
			fruitBullet.transform.localScale = new Vector3(1, 1, 1);
			fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
			fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
			
			FireBulletScript bulletScript = (FireBulletScript)fruitBullet.GetComponent(typeof(FireBulletScript));
			bulletScript.SetTargetCube(cubesScriptReflection[targetXCo, targetYCo]);
			
			cubesScriptReflection[targetXCo, targetYCo].FireTargetted = true;
			
			GetInstance().FlyingBeansNum ++;
		}
	}
	

	/// <summary>
	/// Covers the 3 by 3 square around (xCo, yCo), centre included. It skips single walls, empty
	/// cells and cubes reporting IsNonFireTargetCube. Unlike BirthMudAround, it does not check mud
	/// or background blocks.
	/// </summary>
	public void GrowFireAround(int xCo, int yCo)
	{
		GameObject fruitBullet;
		
		for(int i=xCo-1; i<=xCo+1; i++)
		{
			for(int j=yCo-1; j<=yCo+1; j++)
			{
				if(StageManager.GetInstance().BackgroundWallSingle(i, j))
				{
					continue;
				}
				
				if(_cubeData[i, j] == null)
				{
					continue;
				}
				
				GameCube targetCube = (GameCube)_cubeData[i, j].GetComponent(typeof(GameCube));
				if(targetCube.IsNonFireTargetCube())
				{
					continue;
				}
				
				fruitBullet = (GameObject)UnityEngine.Object.Instantiate(fireBulletPrefab);
				fruitBullet.transform.parent = _gamePanel.transform;
				fruitBullet.transform.localScale = new Vector3(1, 1, 1);
				fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
				fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
				
				FireBulletScript bulletScript = (FireBulletScript)fruitBullet.GetComponent(typeof(FireBulletScript));
				bulletScript.SetTargetCube(targetCube);

				// The flag is set at launch time, so the target is marked while the bullet is
				// still in flight.
				targetCube.FireTargetted = true;

				GetInstance().FlyingBeansNum ++;
			}
		}
	}

	/// <summary>
	/// Makes a single attempt. It returns false, launching nothing, when the chosen cell has no
	/// script or is already a PiggyTarget. Otherwise it launches one piggy bullet, marks the
	/// target, counts it in FlyingBeansNum and returns true.
	/// </summary>
	public bool BirthPiggyRandom(int xCo, int yCo)
	{
		GameObject fruitBullet;
		
		int targetXCo, targetYCo;
		GetARandomFruitForPiggy(out targetXCo, out targetYCo);
		if(cubesScriptReflection[targetXCo, targetYCo] == null || cubesScriptReflection[targetXCo, targetYCo].PiggyTarget)
		{
			return false;
		}
		
		fruitBullet = (GameObject)UnityEngine.Object.Instantiate(piggyBulletPrefab);
		fruitBullet.transform.parent = _gamePanel.transform;
		fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
		fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
		
		PiggyBulletScript bulletScript = (PiggyBulletScript)fruitBullet.GetComponent(typeof(PiggyBulletScript));
		bulletScript.SetBulletType(LevelTargetConstant.TARGET_BEAN_PIGGY);
		bulletScript.SetTargetCube(cubesScriptReflection[targetXCo, targetYCo]);
		// Marking PiggyTarget means a second call that picks the same cube takes the false path
		// above.
		cubesScriptReflection[targetXCo, targetYCo].PiggyTarget = true;
		
		GetInstance().FlyingBeansNum ++;

		return true;
	}

	/// <summary>
	/// Makes three attempts with GetARandomFruitForBall. Empty targets are skipped, and each ball
	/// bullet launched adds one to FlyingBeansNum.
	/// </summary>
	public void GrowBallRandom(int xCo, int yCo)
	{
		GameObject fruitBullet;
		
		for(int i=0; i<3; i++)
		{
			int targetXCo, targetYCo;
			GetARandomFruitForBall(out targetXCo, out targetYCo);
			if(cubesScriptReflection[targetXCo, targetYCo] == null)
			{
				continue;
			}
			
			fruitBullet = (GameObject)UnityEngine.Object.Instantiate(ballBulletPrefab);
			fruitBullet.transform.parent = _gamePanel.transform;
			fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
			fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
			
			BallBulletScript bulletScript = (BallBulletScript)fruitBullet.GetComponent(typeof(BallBulletScript));
			bulletScript.SetBulletType(LevelTargetConstant.TARGET_BEAN_BALL);
			bulletScript.SetTargetCube(cubesScriptReflection[targetXCo, targetYCo]);
			
			GetInstance().FlyingBeansNum ++;
		}
	}

	/// <summary>
	/// Works like GrowBallRandom with a single attempt, so an empty target launches nothing.
	/// </summary>
	public void GrowOneBallRandom(int xCo, int yCo)
	{
		GameObject fruitBullet;
		
		for(int i=0; i<1; i++)
		{
			int targetXCo, targetYCo;
			GetARandomFruitForBall(out targetXCo, out targetYCo);
			if(cubesScriptReflection[targetXCo, targetYCo] == null)
			{
				continue;
			}
			
			fruitBullet = (GameObject)UnityEngine.Object.Instantiate(ballBulletPrefab);
			fruitBullet.transform.parent = _gamePanel.transform;
			fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
			fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
			
			BallBulletScript bulletScript = (BallBulletScript)fruitBullet.GetComponent(typeof(BallBulletScript));
			bulletScript.SetBulletType(LevelTargetConstant.TARGET_BEAN_BALL);
			bulletScript.SetTargetCube(cubesScriptReflection[targetXCo, targetYCo]);
			
			GetInstance().FlyingBeansNum ++;
		}
	}

	/// <summary>
	/// Makes three attempts with GetARandomFruitForEggy. Empty targets are skipped, and each eggy
	/// bullet launched adds one to FlyingBeansNum.
	/// </summary>
	public void GrowEggyRandom(int xCo, int yCo)
	{
		GameObject fruitBullet;
		
		for(int i=0; i<3; i++)
		{
			int targetXCo, targetYCo;
			GetARandomFruitForEggy(out targetXCo, out targetYCo);
			if(cubesScriptReflection[targetXCo, targetYCo] == null)
			{
				continue;
			}
			
			fruitBullet = (GameObject)UnityEngine.Object.Instantiate(eggyBulletPrefab);
			fruitBullet.transform.parent = _gamePanel.transform;
			fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
			fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
			
			EggyBulletScript bulletScript = (EggyBulletScript)fruitBullet.GetComponent(typeof(EggyBulletScript));
			bulletScript.SetBulletType(LevelTargetConstant.TARGET_BEAN_EGGY);
			bulletScript.SetTargetCube(cubesScriptReflection[targetXCo, targetYCo]);
			
			GetInstance().FlyingBeansNum ++;
		}
	}

	/// <summary>
	/// Works like GrowEggyRandom with a single attempt.
	/// </summary>
	public void GrowOneEggyRandom(int xCo, int yCo)
	{
		GameObject fruitBullet;
		
		for(int i=0; i<1; i++)
		{
			int targetXCo, targetYCo;
			GetARandomFruitForEggy(out targetXCo, out targetYCo);
			if(cubesScriptReflection[targetXCo, targetYCo] == null)
			{
				continue;
			}
			
			fruitBullet = (GameObject)UnityEngine.Object.Instantiate(eggyBulletPrefab);
			fruitBullet.transform.parent = _gamePanel.transform;
			fruitBullet.transform.localPosition = GetCubePosition(xCo, yCo);
			fruitBullet.transform.localPosition = new Vector3(fruitBullet.transform.localPosition.x, fruitBullet.transform.localPosition.y, fruitBullet.transform.localPosition.z -  10);
			
			EggyBulletScript bulletScript = (EggyBulletScript)fruitBullet.GetComponent(typeof(EggyBulletScript));
			bulletScript.SetBulletType(LevelTargetConstant.TARGET_BEAN_EGGY);
			bulletScript.SetTargetCube(cubesScriptReflection[targetXCo, targetYCo]);
			
			GetInstance().FlyingBeansNum ++;
		}
	}
	

	
	/// <summary>
	/// Returns unless the level gathers candy. Otherwise it launches count candy bullets from the
	/// world position cubePos toward the banner slot that collects candy. Each bullet's icon is
	/// CandyBullet followed by cType.
	/// </summary>
	public void BirthCandyRandom(int xCo, int yCo, Vector3 cubePos, int count, int cType)
	{
		if(!StageManager.GetInstance().IsGatherCandy())
		{
			return;
		}
		
		GameObject candyBullet;
		
		for(int i=0; i<count; i++)
		{
			candyBullet = (GameObject)UnityEngine.Object.Instantiate(gatherCandyBulletPrefab);
			// These bullets are parented to the game panel's parent, not the panel itself, unlike
			// the board bullets above.
			candyBullet.transform.parent = _gamePanel.transform.parent;
			candyBullet.name = "GatherCandyBullet";
			
			// The world position is set first; only then is z lowered by 10, in the new parent's
			// local space.
			candyBullet.transform.position = cubePos;
			candyBullet.transform.localPosition = new Vector3(candyBullet.transform.localPosition.x, candyBullet.transform.localPosition.y, candyBullet.transform.localPosition.z - 10);
			
			candyBullet.transform.localScale = new Vector3(1, 1, 1);
			
			GatherCandyBulletScript bulletScript = (GatherCandyBulletScript)candyBullet.GetComponent(typeof(GatherCandyBulletScript));
			// Slots are searched from 1 to 4 and the first whose gather type is Candy wins. If
			// none matches, targetTransform keeps the prefab's value.
			if(StageManager.GetInstance().GetGatherType(1) == ItemType.Candy)
			{
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			}
			else if(StageManager.GetInstance().GetGatherType(2) == ItemType.Candy)
			{
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			}
			else if(StageManager.GetInstance().GetGatherType(3) == ItemType.Candy)
			{
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			}
			else if(StageManager.GetInstance().GetGatherType(4) == ItemType.Candy)
			{
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			}
			
			bulletScript.cubeType = ItemType.Candy;
			// LeftFlag depends on xCo. For example, xCo 2 gives false and xCo 6 gives true. At xCo
			// 4, Range(1, 3) returns 1 or 2, so the flag is true half the time.
			if(xCo < 4)
			{
				bulletScript.LeftFlag = false;
			}
			else if(xCo == 4)
			{
				bulletScript.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
			}
			else
			{
				bulletScript.LeftFlag = true;
			}
	
			UISprite candyObjIcon = (UISprite)candyBullet.transform.FindChild("s").GetComponent(typeof(UISprite));
			candyObjIcon.spriteName = "CandyBullet" + (cType);
			candyObjIcon.depth = GAME_CLEAR_FRAME_COUNTS;
		}
	}

	/// <summary>
	/// Mirrors BirthCandyRandom for the TwoLight item. It differs in its gate, its bullet name, the
	/// slot type it looks for, Output set to 1, and the fixed CubeLightOn icon.
	/// </summary>
	public void BirthTwoLightBullet(int xCo, int yCo, Vector3 cubePos, int count)
	{
		if(!StageManager.GetInstance().IsGatherTwoLight())
		{
			return;
		}
		
		GameObject candyBullet;
		
		for(int i=0; i<count; i++)
		{
			candyBullet = (GameObject)UnityEngine.Object.Instantiate(gatherCandyBulletPrefab);
			candyBullet.transform.parent = _gamePanel.transform.parent;
			candyBullet.name = "GatherTwoLightBullet";
			
			candyBullet.transform.position = cubePos;
			candyBullet.transform.localPosition = new Vector3(candyBullet.transform.localPosition.x, candyBullet.transform.localPosition.y, candyBullet.transform.localPosition.z - 10);
			
			candyBullet.transform.localScale = new Vector3(1, 1, 1);
			
			GatherCandyBulletScript bulletScript = (GatherCandyBulletScript)candyBullet.GetComponent(typeof(GatherCandyBulletScript));
			if(StageManager.GetInstance().GetGatherType(1) == ItemType.TwoLight)
			{
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			}
			else if(StageManager.GetInstance().GetGatherType(2) == ItemType.TwoLight)
			{
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			}
			else if(StageManager.GetInstance().GetGatherType(3) == ItemType.TwoLight)
			{
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			}
			else if(StageManager.GetInstance().GetGatherType(4) == ItemType.TwoLight)
			{
				bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			}
			
			bulletScript.cubeType = ItemType.TwoLight;
			bulletScript.Output = 1;
			if(xCo < 4)
			{
				bulletScript.LeftFlag = false;
			}
			else if(xCo == 4)
			{
				bulletScript.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
			}
			else
			{
				bulletScript.LeftFlag = true;
			}
			
			UISprite candyObjIcon = (UISprite)candyBullet.transform.FindChild("s").GetComponent(typeof(UISprite));
			candyObjIcon.spriteName = "CubeLightOn";
			candyObjIcon.depth = GAME_CLEAR_FRAME_COUNTS;
		}
	}

	/// <summary>
	/// Launches exactly one hat bullet, and only when the level gathers hats. Slot choice and
	/// LeftFlag follow the same rules as the candy bullets.
	/// </summary>
	public void BirthAHatRandom(int xCo, int yCo, Vector3 cubePos, int cType)
	{
		if(!StageManager.GetInstance().IsGatherHat())
		{
			return;
		}
		
		GameObject candyBullet;
		
		candyBullet = (GameObject)UnityEngine.Object.Instantiate(gatherCandyBulletPrefab);
		candyBullet.transform.parent = _gamePanel.transform.parent;
		candyBullet.name = "GatherHatBullet";
		
		candyBullet.transform.position = cubePos;
		candyBullet.transform.localPosition = new Vector3(candyBullet.transform.localPosition.x, candyBullet.transform.localPosition.y, candyBullet.transform.localPosition.z - 10);
		
		candyBullet.transform.localScale = new Vector3(1, 1, 1);
		
		GatherCandyBulletScript bulletScript = (GatherCandyBulletScript)candyBullet.GetComponent(typeof(GatherCandyBulletScript));
		if(StageManager.GetInstance().GetGatherType(1) == ItemType.Hat)
		{
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}
		else if(StageManager.GetInstance().GetGatherType(2) == ItemType.Hat)
		{
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}
		else if(StageManager.GetInstance().GetGatherType(3) == ItemType.Hat)
		{
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}
		else if(StageManager.GetInstance().GetGatherType(4) == ItemType.Hat)
		{
			bulletScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		
		bulletScript.cubeType = ItemType.Hat;
		if(xCo < 4)
		{
			bulletScript.LeftFlag = false;
		}
		else if(xCo == 4)
		{
			bulletScript.LeftFlag = UnityEngine.Random.Range(1, 3) == 1;
		}
		else
		{
			bulletScript.LeftFlag = true;
		}
		
		UISprite candyObjIcon = (UISprite)candyBullet.transform.FindChild("s").GetComponent(typeof(UISprite));
		// cType 0 selects the universal hat icon. Any other value builds a name such as
		// CubeHat_3Gather for cType 3.
		if(cType == 0)
		{
			candyObjIcon.spriteName = "CubeHat_universal_Gather";
		}
		else
		{
			candyObjIcon.spriteName = "CubeHat_" + (cType) + "Gather";
		}
		
		candyObjIcon.depth = GAME_CLEAR_FRAME_COUNTS;
	}
}
