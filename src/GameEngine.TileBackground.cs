/*
 * Drives the board's power-tip hints and builds the board's background visuals, reading
 * `_cubeData` (tile objects) and `_data` (type codes) per cell. `UpdateAllCubesPowerTips` first
 * clears every tile's hint target. Then, scanning the ten rows from `_currentWindowStartRow`, it
 * flood-fills from each unclaimed tile through `CheckPowerTips`, which tags every reached tile
 * with the starting tile. Later tiles of that group read the start tile's `PowerTipsType` instead
 * of counting again. `GenerateGameTileBackground` adds shadow, tile and frame sprites under
 * `_backgroundTilePanel`, using `NotValidCube` to find sides that face a wall, a sun cell or the
 * grid edge, and `DestroyGameTileBackground` removes them again.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Only feeds the text built by `GetCubeType`; an empty cell gives "F" instead of reaching
	/// `GetComponent` on a null object.
	/// </summary>
	private string GetCubeTypeStringEx (int xCo, int yCo)
	{
		if (_cubeData [xCo, yCo] == null) {
			return "F";
		}
		
		GameCube cubeScript = _cubeData [xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
		
		return cubeScript.GetCubeType ().ToString ();
	}
	
	/// <summary>
	/// Joins three views of one cell with colons: the `_data` code, the object's own type (or "F"
	/// when empty) and `cubesTypeReflection`, so a mismatch between them shows in a single string.
	/// </summary>
	public string GetCubeType (int x, int y)
	{
		return _data [x, y].ToString () + ":" + GetCubeTypeStringEx (x, y) + ":" + cubesTypeReflection [x, y];
	}
	
	/// <summary>
	/// Checks `cubesScriptReflection`, not `_cubeData`, so the answer follows that array even if
	/// the two disagree.
	/// </summary>
	public bool HasCubeObject (int x, int y)
	{
		return cubesScriptReflection [x, y] != null;
	}
	
	/// <summary>
	/// Must run before any flood fill: `CheckPowerTips` stops at a tile whose `PowerTipsTargetCube`
	/// is set, so a stale target from a previous pass would hide the tile from counting.
	/// </summary>
	public void ResetAllCubesPowerTipsFlag ()
	{
		// Covers the ten-row window from the top row down; with a start row of 4 it visits rows 13
		// down to 4, each across all `colum` columns.
		for (int row = _currentWindowStartRow + 10 - 1; row >= _currentWindowStartRow; row--) {
			for (int col = 0; col < colum; col++) {
				if (_cubeData [row, col] == null) {
					continue;
				}
				
				GameCube cubeScript = _cubeData [row, col].GetComponent (typeof(GameCube)) as GameCube;
				
				cubeScript.PowerTipsFlag = false;
				cubeScript.PowerTipsTargetCube = null;
			}
		}
	}
	
	/// <summary>
	/// Hides the hint on every tile in the window but leaves `PowerTipsFlag` and
	/// `PowerTipsTargetCube` as they are.
	/// </summary>
	public void HideAllCubesPowerTips ()
	{
		for (int row = _currentWindowStartRow + 10 - 1; row >= _currentWindowStartRow; row--) {
			for (int col = 0; col < colum; col++) {
				if (_cubeData [row, col] == null) {
					continue;
				}
				
				GameCube cubeScript = _cubeData [row, col].GetComponent (typeof(GameCube)) as GameCube;
				
				cubeScript.HidePowerTips ();
			}
		}
	}
	
	public void UpdateAllCubesPowerTips ()
	{
		// Without this reset every tile would still hold its old target and would copy an old hint
		// instead of being counted.
		ResetAllCubesPowerTipsFlag ();
		
		for (int row = _currentWindowStartRow + 10 - 1; row >= _currentWindowStartRow; row--) {
			for (int col = 0; col < colum; col++) {
				if (_cubeData [row, col] == null) {
					continue;
				}
				
				GameCube cubeScript = _cubeData [row, col].GetComponent (typeof(GameCube)) as GameCube;
				
				if (cubeScript.GetCubeType () > 6) {
					//no power tips for the other 7 type cubes
					continue;
				}
				
				// Set when an earlier flood fill in this pass reached the tile, so it shows
				// whatever hint its group's start tile settled on, or hides when that start tile
				// has no positive `PowerTipsType`.
				if (cubeScript.PowerTipsTargetCube != null) {
					cubeScript.PowerTipsFlag = true;
					
					if (cubeScript.PowerTipsTargetCube.PowerTipsType > 0) {
						cubeScript.ShowPowerTips (cubeScript.PowerTipsTargetCube.PowerTipsType);
					} else {
						cubeScript.HidePowerTips ();
					}
				} else {
					// The count includes the start tile itself, because `CheckPowerTips` also
					// claims the start cell with itself as target; a lone tile gives 1.
					int count = CheckPowerTips (row, col, _data [row, col], cubeScript);
					
					// Stored on the start tile only; the other members of the group keep no count
					// of their own.
					cubeScript.PowerTipsTargetBlockNum = count;
					
					// Thresholds are tried from largest down, each gated by stage. A group of 10
					// at stage 5 fails the first test and shows hint 5; a group of 12 at stage 3
					// fails the two stage gates and shows hint 1.
					if (count >= 11 && UserManager.GetInstance ().Stage >= 5) {
						cubeScript.PowerTipsFlag = true;
						cubeScript.ShowPowerTips (6);	
					} else if (count >= 9 && UserManager.GetInstance ().Stage >= 4) {
						cubeScript.PowerTipsFlag = true;
						cubeScript.ShowPowerTips (5);
					} else if (count >= 7 && UserManager.GetInstance ().Stage >= 3) {
						cubeScript.PowerTipsFlag = true;
						cubeScript.ShowPowerTips (1);	
					} else if (count >= 5 && UserManager.GetInstance ().Stage >= 2) {
						// The integer overload of `Random.Range` excludes its upper bound, so this
						// yields 1 or 2 with even odds. Group members read the start tile's
						// `PowerTipsType` instead of rolling again.
						if (UnityEngine.Random.Range (1, 3) == 1) {
							cubeScript.PowerTipsFlag = true;
							cubeScript.ShowPowerTips (3);
						} else {
							cubeScript.PowerTipsFlag = true;
							cubeScript.ShowPowerTips (2);
						}	
					} else {
						// Small groups, or groups too big for the current stage, still set the
						// flag but show no hint.
						cubeScript.PowerTipsFlag = true;
						cubeScript.HidePowerTips ();
					}
				}
				
			}
		}
	}
	
	/// <summary>
	/// Recursive four-way flood fill returning the size of the same-type group reachable from this
	/// cell. It returns 0 for a cell outside the window or columns, an empty cell, a power cube, a
	/// cell where `IsMusked` holds, a different type code, or a cell already claimed. A 2x2 block
	/// of one type returns 4. Recursion depth can reach the group size, at most ten rows times
	/// `colum`.
	/// </summary>
	private int CheckPowerTips (int xCo, int yCo, int type, GameCube target)
	{
		int cubeCount = 0;
		
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10) {
			return cubeCount ;
		}
		
		if (yCo < 0 || yCo >= colum) {
			return cubeCount ;
		}
		
		if (_cubeData [xCo, yCo] == null) {
			return cubeCount ;
		}
		
		GameCube cubeScript = _cubeData [xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
		
		if (cubeScript.IsPowerCube ()) {
			return cubeCount ;
		}
		
		if (cubeScript.IsMusked ()) {
			return cubeCount ;
		}
		
		if (_data [xCo, yCo] != type) {
			return cubeCount ;
		}
		
		//already added to the targeted cube, ignore.
		if (cubeScript.PowerTipsTargetCube != null) {
			return cubeCount ;
		}
		
		cubeCount++;
		
		// Claiming the cell before recursing keeps the neighbours from counting it again, which is
		// what makes the recursion end.
		cubeScript.PowerTipsTargetCube = target;
		
		cubeCount += CheckPowerTips (xCo - 1, yCo, type, target);
		cubeCount += CheckPowerTips (xCo + 1, yCo, type, target);
		cubeCount += CheckPowerTips (xCo, yCo - 1, type, target);
		cubeCount += CheckPowerTips (xCo, yCo + 1, type, target);
		
		
		return cubeCount ;
	}
	
	/// <summary>
	/// Walks the whole grid, not just the window. At most one of the four blank-cell mud setters
	/// runs per cell, the first whose check holds. Each frame-mud check then runs on its own, so
	/// one cell may get several setter calls in order 1 to 4.
	/// </summary>
	private void GamePostInit ()
	{
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				if (StageManager.GetInstance ().BackgroundBlankNoCubeMud1 (i, j)) {
					StageManager.GetInstance ().SetBackgroundMud1 (i, j);
				} else if (StageManager.GetInstance ().BackgroundBlankNoCubeMud2 (i, j)) {
					StageManager.GetInstance ().SetBackgroundMud2 (i, j);
				} else if (StageManager.GetInstance ().BackgroundBlankNoCubeMud3 (i, j)) {
					StageManager.GetInstance ().SetBackgroundMud3 (i, j);
				} else if (StageManager.GetInstance ().BackgroundBlankNoCubeMud4 (i, j)) {
					StageManager.GetInstance ().SetBackgroundMud4 (i, j);
				}
				
				if (StageManager.GetInstance ().BackgroundFrameMud1 (i, j)) {
					StageManager.GetInstance ().SetBackgroundMud1 (i, j);
				}
				
				if (StageManager.GetInstance ().BackgroundFrameMud2 (i, j)) {
					StageManager.GetInstance ().SetBackgroundMud2 (i, j);
				}
				
				if (StageManager.GetInstance ().BackgroundFrameMud3 (i, j)) {
					StageManager.GetInstance ().SetBackgroundMud3 (i, j);
				}
				
				if (StageManager.GetInstance ().BackgroundFrameMud4 (i, j)) {
					StageManager.GetInstance ().SetBackgroundMud4 (i, j);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true when, along any of the four straight runs from the cell, every cell is a single
	/// wall. A cell on the grid edge always returns true, because its empty run leaves `exist`
	/// false. A cell outside the grid returns false.
	/// </summary>
	private bool IsWallOnBorder (int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		
		if (yCo < 0 || yCo >= colum) {
			return false;
		}

		bool exist = false;
		
		//left
		for (int i = 0; i < xCo; ++i) {
			if (!StageManager.GetInstance ().BackgroundWallSingle (i, yCo)) {
				exist = true;
			}
		}
		
		if (!exist) {
			return true;
		}
		
		//right
		exist = false;
		for (int i = xCo + 1; i < row; ++i) {
			if (!StageManager.GetInstance ().BackgroundWallSingle (i, yCo)) {
				exist = true;
			}
		}
		
		if (!exist) {
			return true;
		}
		
		//bottom
		exist = false;
		for (int i = 0; i < yCo; ++i) {
			if (!StageManager.GetInstance ().BackgroundWallSingle (xCo, i)) {
				exist = true;
			}
		}
		
		if (!exist) {
			return true;
		}
		
		//top
		exist = false;
		for (int i = yCo + 1; i < colum; ++i) {
			if (!StageManager.GetInstance ().BackgroundWallSingle (xCo, i)) {
				exist = true;
			}
		}
		
		if (!exist) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Treats anything off the grid like a wall or sun cell, so frame pieces are drawn along the
	/// outer edge as well as around holes.
	/// </summary>
	private bool NotValidCube (int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row) {
			return true;
		}
		
		if (yCo < 0 || yCo >= colum) {
			return true;
		}
		
		if (StageManager.GetInstance ().BackgroundWallSingle (xCo, yCo) || StageManager.GetInstance ().BackgroundSun (xCo, yCo)) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Keeps children named "backgroundNot" on both panels. `GameObject.Destroy` takes effect after
	/// the current frame, so `childCount` and the `GetChild` indices stay stable while the loop
	/// runs.
	/// </summary>
	private void DestroyGameTileBackground ()
	{
		int children = _backgroundTilePanel.transform.childCount;
		
		for (int i = 0; i < children; ++i) {
			if (_backgroundTilePanel.transform.GetChild (i).name.Equals ("backgroundNot")) {
				continue;
			}
			
			GameObject.Destroy (_backgroundTilePanel.transform.GetChild (i).gameObject);
		}
		
		children = _powerPanel.transform.childCount;
		
		for (int i = 0; i < children; ++i) {
			if (_powerPanel.transform.GetChild (i).name.Equals ("backgroundNot")) {
				continue;
			}
			
			GameObject.Destroy (_powerPanel.transform.GetChild (i).gameObject);
		}
	}
	
	public void ShowVictoryParticle ()
	{
	}
	
	public void HideVictoryParticle ()
	{
	}
	
	public void ShowGameBackgroundParticle ()
	{
	}
	
	public void HideGameBackgroundParticle ()
	{
	}
	
	
	/// <summary>
	/// For each cell this can add up to three sprites: an enlarged shadow, the tile itself with an
	/// optional drop shadow, and frame pieces on sides that face an invalid cell.
	/// </summary>
	private void GenerateGameTileBackground ()
	{
		GameObject cubeBg;
		UISprite cubeBgScript;
		
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				if (!StageManager.GetInstance ().BackgroundWallNoBg (i, j)) {
					
					// Both branches give 15, so the shadow sprite is always 30 units wider and
					// taller than a tile and shifted 15 units down and left to stay centred on it.
					float tOffset = 15;
					
					if (acturalColum <= 8) {
						tOffset = 15.0f;
					} else {
						tOffset = 15.0f;
					}
					
					cubeBg = GameObject.Instantiate (cubeBackgroundPrefab) as GameObject;				
					cubeBg.transform.parent = _backgroundTilePanel.transform;
					
					cubeBg.transform.localScale = new Vector3 (tileWidth + tOffset * 2.0f, tileHeight + tOffset * 2.0f, 1.0f);
					cubeBg.transform.localPosition = new Vector3 (j * tileWidth - tOffset, i * tileHeight - tOffset, 1.0f);
					
					cubeBg.name = "BgShadow";
					
					
					cubeBgScript = cubeBg.GetComponent (typeof(UISprite)) as UISprite;
					
					// For a cell that also gets a tile sprite below, this entry is overwritten, so
					// the array ends up holding the tile sprite for playable cells and the shadow
					// elsewhere.
					_backgroundTileBlockSprite [i, j] = cubeBgScript;
					
					cubeBgScript.spriteName = "CubeShadow";
					
					cubeBgScript.depth = -1;
					
					cubeBgScript.alpha = 0.8f;
					
					
				}
				
				// Only cells that are not a single wall, a sun cell or a no-background wall get a
				// tile sprite; `_backgroundBlockObjs` is filled only for these.
				if (!StageManager.GetInstance ().BackgroundWallSingle (i, j) && !StageManager.GetInstance ().BackgroundSun (i, j) && !StageManager.GetInstance ().BackgroundWallNoBg (i, j)) {
					
					
					cubeBg = GameObject.Instantiate (cubeBackgroundPrefab) as GameObject;
					
					cubeBg.transform.parent = _backgroundTilePanel.transform;
					
					cubeBg.transform.localScale = new Vector3 (tileWidth, tileHeight, 1.0f);
					cubeBg.transform.localPosition = new Vector3 (j * tileWidth, i * tileHeight, 1.0f);
					
					cubeBgScript = cubeBg.GetComponent (typeof(UISprite)) as UISprite;
					
					_backgroundTileBlockSprite [i, j] = cubeBgScript;
					
					_backgroundBlockObjs [i, j] = cubeBg;
					
					cubeBgScript = cubeBg.GetComponent (typeof(UISprite)) as UISprite;
					
					// Parity does not change the result: `tileBgType` 1 gives "CubeBg2", and any
					// other value gives "CubeBg3".
					if (tileBgType == 1) {
						if ((i + j) % 2 == 0) {
							cubeBgScript.spriteName = "CubeBg2";
						} else {
							cubeBgScript.spriteName = "CubeBg2";
						}
					} else if (tileBgType == 2) {
						if ((i + j) % 2 == 0) {
							cubeBgScript.spriteName = "CubeBg3";
						} else {
							cubeBgScript.spriteName = "CubeBg3";
						}
					} else if ((i + j) % 2 == 0) {
						cubeBgScript.spriteName = "CubeBg3";
					} else {
						cubeBgScript.spriteName = "CubeBg3";
					}
					
					// Only the later assignment takes effect, so tiles are drawn with an opaque
					// white tint at depth 10, above the shadow at -1.
					cubeBgScript.color = new Color (0.7f, 0.7f, 0.7f, 1.0f);
					cubeBgScript.color = new Color (1.0f, 1.0f, 1.0f, 1.00f);
					cubeBgScript.depth = 10;
					
					// With frames turned off, each tile gets a darker drop shadow 15 units larger,
					// shifted 15 down, at depth -2 beneath the other layers.
					if (!displayTileBgBorder) {
						cubeBg = GameObject.Instantiate (cubeBackgroundPrefab) as GameObject;
						
						cubeBg.transform.parent = _backgroundTilePanel.transform;
						cubeBg.transform.localScale = new Vector3 (tileWidth + 15, tileHeight + 15, 1.0f);
						cubeBg.transform.localPosition = new Vector3 (j * tileWidth, i * tileHeight - 15, 1.0f);
						cubeBgScript = cubeBg.GetComponent (typeof(UISprite)) as UISprite;
						
						if (tileBgType == 1) {
							cubeBgScript.spriteName = "tileBg1-Shadow";
						} else if (tileBgType == 2) {
							cubeBgScript.spriteName = "tileBg3-Shadow";
						} else {
							cubeBgScript.spriteName = "tileBg5-Shadow";
						}
						
						cubeBgScript.depth = -2;
						cubeBgScript.color = new Color (0.7f, 0.7f, 0.7f, 1.0f);
						cubeBgScript.color = new Color (0.35f, 0.35f, 0.35f, 1.00f);
					}
				}
				
				// Adds one frame piece per side whose neighbour is invalid. `p1` and `p2` describe
				// that piece's two ends: 3 when the diagonal cell past that end is valid, 1 when
				// only the next cell along the edge is valid, and 2 when both are invalid. An
				// isolated cell gets `TileBorder_2_2` on all four sides.
				if (displayTileBgBorder && !NotValidCube (i, j)) {
					int p1;
					int p2;
					int offset2 = 9;
					
					// This side piece is rotated 180 degrees; the other sides use 0, 90 and 270.
					// Each piece is anchored at a tile corner, moved by `offset2` along its own
					// edge.
					if (NotValidCube (i - 1, j)) {
						if (!NotValidCube (i - 1, j + 1)) {
							p1 = 3;
						} else if (!NotValidCube (i, j + 1)) {
							p1 = 1;
						} else {
							p1 = 2;
						}
						
						if (!NotValidCube (i - 1, j - 1)) {
							p2 = 3;
						} else if (!NotValidCube (i, j - 1)) {
							p2 = 1;
						} else {
							p2 = 2;
						}
						
						GameObject cubeBgGO = GameObject.Instantiate (cubeBackgroundPrefab) as GameObject;
						cubeBgGO.transform.parent = _backgroundTilePanel.transform;
						cubeBgGO.name = "bottomBoarder" + i + "_" + j;
						
						// Overwrites the name set just above, so every frame piece ends up named
						// "GameBoarder" whichever side it is on.
						cubeBgGO.name = "GameBoarder";
						
						cubeBgScript = cubeBgGO.GetComponent (typeof(UISprite)) as UISprite;
						cubeBgScript.spriteName = "TileBorder_" + p1 + "_" + p2;
						cubeBgScript.color = tileBorderColor;
						cubeBgScript.MarkAsChanged ();
						cubeBgScript.MakePixelPerfect ();
						
						// Replaces the size that `MakePixelPerfect` just set, so every piece is 91
						// by 18 whatever the sprite's own size.
						cubeBgScript.transform.localScale = new Vector3 (91.0f, 18.0f, 1.0f);			
						
						cubeBgGO.transform.localPosition = new Vector3 ((j + 1) * tileWidth + offset2, i * tileHeight, 1.0f);
						cubeBgGO.transform.Rotate (new Vector3 (0, 0, 1), 180);
					}
					
					if (NotValidCube (i + 1, j)) {
						if (!NotValidCube (i + 1, j - 1)) {
							p1 = 3;
						} else if (!NotValidCube (i, j - 1)) {
							p1 = 1;
						} else {
							p1 = 2;
						}
						
						if (!NotValidCube (i + 1, j + 1)) {
							p2 = 3;
						} else if (!NotValidCube (i, j + 1)) {
							p2 = 1;
						} else {
							p2 = 2;
						}
						
						GameObject cubeBgGO = GameObject.Instantiate (cubeBackgroundPrefab) as GameObject;
						cubeBgGO.transform.parent = _backgroundTilePanel.transform;
						cubeBgGO.name = "topBoarder" + i + "_" + j;
						
						cubeBgGO.name = "GameBoarder";
						
						cubeBgScript = cubeBgGO.GetComponent (typeof(UISprite)) as UISprite;
						cubeBgScript.spriteName = "TileBorder_" + p1 + "_" + p2;
						cubeBgScript.color = tileBorderColor;
						cubeBgScript.MarkAsChanged ();
						cubeBgScript.MakePixelPerfect ();
						
						cubeBgScript.transform.localScale = new Vector3 (91.0f, 18.0f, 1.0f);
						cubeBgGO.transform.localPosition = new Vector3 ((j) * tileWidth - offset2, (i + 1) * tileHeight, 1.0f);
					}
					
					if (NotValidCube (i, j - 1)) {
						if (!NotValidCube (i - 1, j - 1)) {
							p1 = 3;
						} else if (!NotValidCube (i - 1, j)) {
							p1 = 1;
						} else {
							p1 = 2;
						}
						
						if (!NotValidCube (i + 1, j - 1)) {
							p2 = 3;
						} else if (!NotValidCube (i + 1, j)) {
							p2 = 1;
						} else {
							p2 = 2;
						}
						
						GameObject cubeBgGO = GameObject.Instantiate (cubeBackgroundPrefab) as GameObject;
						cubeBgGO.transform.parent = _backgroundTilePanel.transform;
						cubeBgGO.name = "leftBoarder" + i + "_" + j;
						
						cubeBgGO.name = "GameBoarder";
						
						cubeBgScript = cubeBgGO.GetComponent (typeof(UISprite)) as UISprite;
						cubeBgScript.spriteName = "TileBorder_" + p1 + "_" + p2;
						cubeBgScript.color = tileBorderColor;
						cubeBgScript.MarkAsChanged ();
						cubeBgScript.MakePixelPerfect ();
						
						cubeBgScript.transform.localScale = new Vector3 (91.0f, 18.0f, 1.0f);
						cubeBgGO.transform.localPosition = new Vector3 (j * tileWidth, i * tileHeight - offset2, 1.0f);
						cubeBgGO.transform.Rotate (new Vector3 (0, 0, 1), 90);
					}
					
					if (NotValidCube (i, j + 1)) {
						if (!NotValidCube (i + 1, j + 1)) {
							p1 = 3;
						} else if (!NotValidCube (i + 1, j)) {
							p1 = 1;
						} else {
							p1 = 2;
						}
						
						if (!NotValidCube (i - 1, j + 1)) {
							p2 = 3;
						} else if (!NotValidCube (i - 1, j)) {
							p2 = 1;
						} else {
							p2 = 2;
						}
						
						GameObject cubeBgGO = GameObject.Instantiate (cubeBackgroundPrefab) as GameObject;
						cubeBgGO.transform.parent = _backgroundTilePanel.transform;
						cubeBgGO.name = "rightBoarder" + i + "_" + j;
						
						cubeBgGO.name = "GameBoarder";
						
						cubeBgScript = cubeBgGO.GetComponent (typeof(UISprite)) as UISprite;
						cubeBgScript.spriteName = "TileBorder_" + p1 + "_" + p2;
						cubeBgScript.color = tileBorderColor;
						cubeBgScript.MarkAsChanged ();
						cubeBgScript.MakePixelPerfect ();
						
						cubeBgScript.transform.localScale = new Vector3 (91.0f, 18.0f, 1.0f);
						cubeBgGO.transform.localPosition = new Vector3 ((j + 1) * tileWidth, (i + 1) * tileHeight + offset2, 1.0f);
						cubeBgGO.transform.Rotate (new Vector3 (0, 0, 1), 270);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns null unless `StageManager` marks the cell as a frame-colour cell and a frame object
	/// exists for it.
	/// </summary>
	public UISprite GetBackgroundFrameColorSprite (int xCo, int yCo)
	{
		if (StageManager.GetInstance ().BackgroundFrameColor (xCo, yCo) && _backgroundFrameColor [xCo, yCo] != null) {
			UISprite sprite = _backgroundFrameColor [xCo, yCo].GetComponent (typeof(UISprite)) as UISprite;
			
			return sprite;
		}
		
		return null;
	}
	
	/// <summary>
	/// Call this after tiles change, so each frame-colour cell shows a mask matching the type now
	/// on it.
	/// </summary>
	public void UpdateGameFrameColors ()
	{
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				if (StageManager.GetInstance ().BackgroundFrameColor (i, j) && _backgroundFrameColor [i, j] != null) {
					UISprite blockScript = _backgroundFrameColor [i, j].GetComponent (typeof(UISprite)) as UISprite;
					
					// Types 2 and 3 share "CubeColorMusk2", so six types map to five sprites; any
					// other value leaves the current sprite unchanged.
					int type = GetCubeTypeEx (i, j);
					
					switch (type) {
					case 1:						 
						blockScript.spriteName = "CubeColorMusk1";		
						break;		
					case 2:						 
						blockScript.spriteName = "CubeColorMusk2";		
						break;
					case 3:						 
						blockScript.spriteName = "CubeColorMusk2";		
						break;
					case 4:						 
						blockScript.spriteName = "CubeColorMusk3";		
						break;
					case 5:						 
						blockScript.spriteName = "CubeColorMusk4";		
						break;
					case 6:						 
						blockScript.spriteName = "CubeColorMusk5";		
						break;
					}
					
					// The sprite is moved only when a cube is returned; otherwise it stays where
					// it was.
					GameCube cube = GetCubeScriptWithTarget (i, j);
					
					if (cube != null) {
						int r = cube.GetCubeRandomIndex ();
						
						// Random index 1 to 5 sets x to the column position minus 9, minus 4.5,
						// plus 0, plus 4.5 or plus 9. Column 2 with index 4 gives 2 * `tileWidth`
						// + 4.5. Any other index puts x at 0; y and z are kept.
						switch (r) {
						case 1:
							blockScript.transform.localPosition = new Vector3 (j * tileWidth - 9, blockScript.transform.localPosition.y, blockScript.transform.localPosition.z); 
							break;	
						case 2:
							blockScript.transform.localPosition = new Vector3 (j * tileWidth - 4.5f, blockScript.transform.localPosition.y, blockScript.transform.localPosition.z); 						
							break;
						case 3:
							blockScript.transform.localPosition = new Vector3 (j * tileWidth, blockScript.transform.localPosition.y, blockScript.transform.localPosition.z); 						
							break;			
						case 4:
							blockScript.transform.localPosition = new Vector3 (j * tileWidth + 4.5f, blockScript.transform.localPosition.y, blockScript.transform.localPosition.z); 						
							break;
						case 5:
							blockScript.transform.localPosition = new Vector3 (j * tileWidth + 9, blockScript.transform.localPosition.y, blockScript.transform.localPosition.z); 						
							break;
						default:
							blockScript.transform.localPosition = new Vector3 (0.0f, blockScript.transform.localPosition.y, blockScript.transform.localPosition.z); 
							break;
						}
					}
				}
			}
		}
	}
}
