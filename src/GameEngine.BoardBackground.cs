/*
 * Builds and runs the board for one level: a grid of cubes addressed as (row, column), with row 0
 * at the bottom and local positions growing by tileHeight per row and tileWidth per column.
 * GenerateGameBackground creates one background sprite per cell, styles it from StageManager's
 * per-cell queries, and destroys it where no tile should show. The other methods share the grids
 * _cubeData, _data and the cubesScriptReflection arrays, plus the allCubes list. They work only on
 * rows from _currentWindowStartRow up to row, and they check bounds, walls and fixed cells before
 * touching a cube. Swaps and spreads set a cube's target coordinate and then call StartMoveSlow,
 * so the cube animates from its current local position instead of jumping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Allocates the tile sprite array and all the frame, border and shadow arrays, then fills one
	/// background object for each board cell. The frame arrays are clamped to at least 10 rows by 9
	/// columns, so a 7 by 6 level still gets 10 by 9 arrays. The cell loop itself covers only the
	/// real row by colum area.
	/// </summary>
	private void GenerateGameBackground()
	{

        //Generate tiles
        _backgroundTileBlockSprite = new UISprite[row,colum];
        GenerateGameTileBackground();

		// Only _background1Panel is null-checked, but _backgroundTilePanel is activated under the
		// same condition.
		if( _background1Panel != null )
		{
			_background1Panel.gameObject.SetActive(true);
			_backgroundTilePanel.gameObject.SetActive(true);
		}


		int i, j;
		GameObject backgroundObj;
		GameObject cubeTest;		
		UISprite backgroundSprite;

		int tRow,tCol;
		tRow = row;
		tCol = colum;
		// Example: a level with 12 rows and 7 columns gives tRow 12 and tCol 9.
		if( tRow < 10 )
		{
			tRow = 10;
		}
		if( tCol < 9 )
		{
			tCol = 9;
		}
		
		_backgroundBlock = new GameObject[tRow,tCol];			
		_backgroundFrameArrow = new GameObject[tRow,tCol];
		_backgroundFrameBorderRight = new GameObject[tRow,tCol];
		_backgroundFrameBorderBottom = new GameObject[tRow,tCol];
		_backgroundFrameColor = new GameObject[tRow,tCol];
		_backgroundFrameVolutionIn = new GameObject[tRow,tCol];
		_backgroundFrameVolutionOut = new GameObject[tRow,tCol];
		_backgroundFrameSand = new GameObject[tRow,tCol];
		_backgroundShadowBlock = new UISprite[tRow,tCol];
		backgroundBlockDestroyFlag = new bool[tRow,tCol];
		
		// With tRow 10, these flag arrays run from index 0 to 10 in each direction.
		_backgroundFrameBorderBottomDestroyFlag = new bool[tRow+1,tCol+1];
		_backgroundFrameBorderRightDestroyFlag = new bool[tRow+1,tCol+1];
		
		// One shadow flag per row and per column of the clamped size.
		shadowRowFlag = new bool[tRow];
		shadowColumFlag = new bool[tCol];
		//init border with [row+1][col+1] because we cannot find value f [row][col]

		GenerateGameFrameBackground();

		// Loops use the real row and colum, so clamped array slots beyond the board are never
		// filled here and stay null.
		for( i = 0; i < row; i++ )
        {
            for( j = 0; j < colum; j++ )
            {

                // Debug overlay: puts a cube on each cell's corner at z -4, with no half-tile
                // offset, and gives its script the (row, column) pair.
                if( testCube == true )
                {
                    cubeTest = (GameObject) UnityEngine.Object.Instantiate( cubeTestPrefab );
                    cubeTest.transform.parent = _backgroundPanel.transform;
                    cubeTest.transform.localScale = new Vector3(48, 48, 1);
                    cubeTest.transform.localPosition = new Vector3( ( (float)j ) * tileWidth, ((float)i) * tileHeight, -4.0f );

                    CubeTestScript cubeTestScript = cubeTest.GetComponent(typeof(CubeTestScript)) as CubeTestScript;
                    cubeTestScript.SetCoordinates(i,j);					
                }

                // The background sits at the cell's bottom-left corner (column times tileWidth,
                // row times tileHeight) at z +1, behind the cubes that GetCubePosition places at z
                // -0.5. The _backgroundBlock slot is filled before the checks below, including for
                // cells whose object those checks then destroy.
                backgroundObj = (GameObject)UnityEngine.Object.Instantiate(cubeBackgroundPrefab);
                _backgroundBlock[i, j] = backgroundObj;
                backgroundObj.transform.parent = _backgroundPanel.transform;
                backgroundObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
                backgroundObj.transform.localPosition = new Vector3((float)j * tileWidth, (float)i * tileHeight, +1.00f);

                backgroundSprite = backgroundObj.GetComponent(typeof(UISprite)) as UISprite;
                _backgroundShadowBlock[i, j] = backgroundSprite;
                // Checks run in order and the first match wins, so a sun cell is styled as sun
                // even if a mud query would also be true for it. Each mud branch groups every cell
                // kind that carries that mud level, so a chained or mushroom cell with mud 2 gets
                // CubeMud2 just like a plain mud 2 cell.
                if (StageManager.GetInstance().BackgroundSun(i, j))
                {
                    backgroundSprite.spriteName = "cubeSun";
                    backgroundSprite.alpha = 1.0f;
                }
                else if (StageManager.GetInstance().BackgroundWallNoBg(i, j))
                {
                    //Hide Wall Color
                    Object.Destroy(backgroundSprite.gameObject);
                }
                else if (StageManager.GetInstance().BackgroundMud1(i, j) ||
                    StageManager.GetInstance().BackgroundBlankNoCubeMud1(i, j) ||
                    StageManager.GetInstance().BackgroundBugMud1(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom1Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom2Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom3Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom4Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom5Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundChain1Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundChain2Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundChain3Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundChain4Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundChain5Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall1Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall2Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall3Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundMusk1Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundMusk2Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundMusk3Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundDMuskMud1(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy1Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy2Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy3Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain1Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain2Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain3Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(i, j) ||
                    StageManager.GetInstance().BackgroundFrameMud1(i, j))
                {

                    // Mud sprites get full alpha and depth 11; the sun branch leaves the prefab's
                    // depth unchanged.
                    backgroundSprite.spriteName = "CubeMud1";
                    backgroundSprite.alpha = 1.0f;
                    backgroundSprite.transform.localPosition = new Vector3(backgroundSprite.transform.localPosition.x, backgroundSprite.transform.localPosition.y, backgroundSprite.transform.localPosition.z);
                    backgroundSprite.depth = 11;
                }
                else if (StageManager.GetInstance().BackgroundMud2(i, j) ||
                    StageManager.GetInstance().BackgroundBlankNoCubeMud2(i, j) ||
                    StageManager.GetInstance().BackgroundBugMud2(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom1Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom2Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom3Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom4Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom5Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundChain1Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundChain2Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundChain3Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundChain4Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundChain5Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall1Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall2Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall3Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundMusk1Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundMusk2Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundMusk3Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundDMuskMud2(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy1Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy2Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy3Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain1Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain2Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain3Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(i, j) ||
                    StageManager.GetInstance().BackgroundFrameMud2(i, j))
                {
                    // Reached only when no mud 1 query matched, so a cell reported with both mud 1
                    // and mud 2 shows CubeMud1.
                    backgroundSprite.spriteName = "CubeMud2";
                    backgroundSprite.alpha = 1.0f;
                    backgroundSprite.transform.localPosition = new Vector3(backgroundSprite.transform.localPosition.x, backgroundSprite.transform.localPosition.y, backgroundSprite.transform.localPosition.z);
                    backgroundSprite.depth = 11;
                }
                else if (StageManager.GetInstance().BackgroundMud3(i, j) ||
                    StageManager.GetInstance().BackgroundBlankNoCubeMud3(i, j) ||
                    StageManager.GetInstance().BackgroundBugMud3(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom1Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom2Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom3Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom4Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom5Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundChain1Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundChain2Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundChain3Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundChain4Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundChain5Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall1Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall2Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall3Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundMusk1Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundMusk2Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundMusk3Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundDMuskMud3(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy1Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy2Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy3Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain1Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain2Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain3Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(i, j) ||
                    StageManager.GetInstance().BackgroundFrameMud3(i, j))
                {
                    backgroundSprite.spriteName = "CubeMud3";
                    backgroundSprite.alpha = 1.0f;
                    backgroundSprite.transform.localPosition = new Vector3(backgroundSprite.transform.localPosition.x, backgroundSprite.transform.localPosition.y, backgroundSprite.transform.localPosition.z);
                    backgroundSprite.depth = 11;
                }
                else if (StageManager.GetInstance().BackgroundMud4(i, j) ||
                    StageManager.GetInstance().BackgroundBlankNoCubeMud4(i, j) ||
                    StageManager.GetInstance().BackgroundBugMud4(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom1Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom2Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom3Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom4Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundBlankMushroom5Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundChain1Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundChain2Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundChain3Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundChain4Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundChain5Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall1Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall2Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundCloudWall3Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundMusk1Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundMusk2Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundMusk3Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundDMuskMud4(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy1Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy2Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundEnemy3Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain1Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain2Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundCloudChain3Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(i, j) ||
                    StageManager.GetInstance().BackgroundFrameMud4(i, j))
                {

                    // Mud 4 is tested last of the mud levels, so it only shows on cells that match
                    // no lower level.
                    backgroundSprite.spriteName = "CubeMud4";
                    backgroundSprite.alpha = 1.0f;
                    backgroundSprite.transform.localPosition = new Vector3(backgroundSprite.transform.localPosition.x, backgroundSprite.transform.localPosition.y, backgroundSprite.transform.localPosition.z);
                    backgroundSprite.depth = 11;
                }
                else if (StageManager.GetInstance().BackgroundBlockGold(i, j))
                {
                    // Gold, blank and all unmatched cells end the same way: alpha is set to zero
                    // and the background object is destroyed.
                    backgroundSprite.alpha = 0.0f;
                    Object.Destroy(backgroundSprite.gameObject);
                }
                else if (StageManager.GetInstance().BackgroundBlockBlank(i, j))
                {
                    backgroundSprite.alpha = 0.0f;
                    Object.Destroy(backgroundSprite.gameObject);
                }
                else
                {
                    backgroundSprite.alpha = 0.0f;
                    Object.Destroy(backgroundSprite.gameObject);
                }
            }
        }

        // Called once, after every cell's background has been built.
        SetAllCubePowerUnShadow();
	}

	/// <summary>
	/// x is the row and y the column, so x drives the vertical coordinate. Half a tile is added to
	/// reach the cell's centre. For example, with tileWidth and tileHeight of 48, cell (2, 3) gives
	/// (3*48+24, 2*48+24) = (168, 120) at z -0.5. The result is local to the cube's parent, which
	/// is _gamePanel for cubes created in this class.
	/// </summary>
	public Vector3 GetCubePosition( int x, int y )
	{
		//Have offset here, otherwise, it will be left bottom
		return new Vector3( (float)y * tileWidth + tileWidth/2 , (float)x * tileHeight + tileHeight/2 , -0.5f );
	}
	
	/// <summary>
	/// Same cell centre as GetCubePosition but in world space: tile sizes are scaled by this
	/// object's localScale and offset from _gamePanel's world position. With tiles of 48, a
	/// localScale of 0.5 and the panel at (10, 20), cell (2, 3) gives (10 + 3*24 + 12, 20 + 2*24 +
	/// 12) = (94, 80). z stays fixed at -0.5.
	/// </summary>
	public Vector3 GetCubeWorldPosition( int x, int y )
	{
		float trueWidth = ( tileWidth ) * this.transform.localScale.x;
		float trueHeight = ( tileHeight ) * this.transform.localScale.y;

		//Have offset here, otherwise, it will be left bottom
		
		return new Vector3(  _gamePanel.transform.position.x + y * trueWidth + trueWidth/2 ,  _gamePanel.transform.position.y + x * trueHeight + trueHeight/2  , -0.5f );
	}
    
	//falling also use this speed
	public float GetCubeMoveSpeed()
	{
		// Distance for the current frame: the per-second rate scaled by Time.deltaTime, so it only
		// fits movement applied in this frame.
		return _cubeMoveSpeed * Time.deltaTime;
	}
	
	public float GetCubeFallSpeed()
	{
		// Returns the unscaled per-second rate, unlike GetCubeMoveSpeed, so a caller must apply
		// the frame time itself.
		return _cubeMoveSpeed;
	}
	
	/// <summary>
	/// Scans every row of column yCo and keeps the highest cell that is neither wall nor fixed,
	/// then compares it with the board-wide highest playable row. Example with row 9: if this
	/// column's playable cells end at row 5 but another column reaches row 8, the result is false.
	/// A column with no playable cell leaves 0, which passes only when GetToppestRow also returns
	/// 0.
	/// </summary>
	public bool CanTouchToppestRow( int yCo )
	{
		int potentialToppestRow = 0;;
		for(int i = 0 ; i < row; i++)
		{
			if( !StageManager.GetInstance().BackgroundBlockWall(i, yCo) &&
				!IsCubeFixed(i, yCo) )
			{
				potentialToppestRow = i;
			}
		}
		
		if( potentialToppestRow >= GetToppestRow() )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Searches from the top row down and returns the first row holding any non-wall, non-fixed
	/// cell. It returns 0 both when row 0 is the highest playable row and when no cell is playable,
	/// so the result cannot tell those two cases apart.
	/// </summary>
	public int GetToppestRow()
	{
		for(int i = row - 1; i >= 0; i--)
		{
			for(int j = 0; j < colum; j++)
			{
				if( !StageManager.GetInstance().BackgroundBlockWall(i, j) &&
					!IsCubeFixed(i, j) )
				{
					return i;
				}
			}
		}
        
        //Nothing left;
        return 0;
	}
	
	/// <summary>
	/// Collects every cube whose row coordinate (GetCOX) is at or above row, meaning outside the
	/// board, and then removes and destroys those cubes in a second loop. Removal is kept out of
	/// the first loop because changing a standard collection during its own foreach is not allowed.
	/// </summary>
	void DestoryCubesAboveRow()
	{
		ArrayList cubesToRemove = new ArrayList();
		
		foreach (GameObject c in allCubes)
		{
			GameCube script = c.GetComponent(typeof(GameCube)) as GameCube;
			if( script.GetCOX() >= row )
			{
				cubesToRemove.Add(c);
			}
		}
		
		foreach (GameObject c in cubesToRemove)
		{
			allCubes.Remove( c );
			Object.Destroy( c );
		}
	}
	
	/// <summary>
	/// Walks the window rows from the bottom up and calls FallOneLevel on each playable cell that
	/// has no cube in _cubeData. Cells that already have a cube travelling toward them
	/// (HaveCubeWithTarget) are skipped.
	/// </summary>
	void CheckEmptyCubeAll()
	{
		for(int i = _currentWindowStartRow; i < row; i++)
		{
			for(int j = 0; j < colum; j++)
			{				
				if(	!StageManager.GetInstance().BackgroundBlockWall(i, j) &&
					!IsCubeFixed(i, j) &&
                    !HaveCubeWithTarget(i, j) &&
					_cubeData[i, j] == null )
				{
					FallOneLevel( i, j );
				}
			}
		}
	}
	
	bool CheckEmptyCubeSlide()
	{
		return false;
	}
	
	/// <summary>
	/// A cell is valid when it lies in the window rows (_currentWindowStartRow to row - 1) and
	/// columns 0 to colum - 1, is not a wall and is not fixed; whether a cube occupies it is not
	/// checked. The bounds tests run first, so StageManager and IsCubeFixed are only asked about
	/// in-range cells.
	/// </summary>
	bool IsValidXY( int xCo, int yCo )
	{
		if( xCo < _currentWindowStartRow || xCo >= row )
		{
			return false;
		}
		
		if( yCo < 0 || yCo >= colum )
		{
			return false;
		}
		
		if( StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) )
		{
			return false;
		}
		
		if( IsCubeFixed(xCo, yCo) )
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Asks each live cube to run OutputUpdate, in allCubes order.
	/// </summary>
	void SyncCubeDatas()
	{
		GameCube cScrip;
		foreach (GameObject c in allCubes)
		{			
			cScrip = c.GetComponent(typeof(GameCube)) as GameCube;
			cScrip.OutputUpdate();
		}
	}
	
	/// <summary>
	/// Same cell rules as IsValidXY, plus the cell must hold a draggable cube. These are the same
	/// target-side guards that MoveFruitsTo uses. The moving cube's TrappedType is checked only in
	/// MoveFruitsTo.
	/// </summary>
	bool CheckFruitCanMoveTo(int xCo, int yCo)
	{
		if( xCo < _currentWindowStartRow || xCo >= row )
		{
			return false;
		}
		
		if( yCo < 0 || yCo >= colum )
		{
			return false;
		}
		
		if( StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) ||
			IsCubeFixed(xCo, yCo) )
		{
			return false;
		}
		
		if( _cubeData[xCo, yCo] == null )
		{
			return false;
		}
		
		GameCube script = _cubeData[xCo, yCo].GetComponent( typeof(GameCube)) as GameCube;
		if( script.IsNonDraggableCube() == true )
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Swaps fruitObj with the cube at (xCo, yCo): each takes the other's stored coordinates and
	/// slides there. Both pairs are read before either cube is changed, so no temporary is needed.
	/// Example: mover at (3, 2) and target at (3, 3) means the target gets (3, 2) and the mover
	/// gets (3, 3). Every failed check returns silently, so the caller gets no result.
	/// </summary>
	void MoveFruitsTo(GameObject fruitObj, int xCo, int yCo)
	{
		if( xCo < _currentWindowStartRow || xCo >= row )
		{
			return;
		}
		
		if( yCo < 0 || yCo >= colum )
		{
			return;
		}
		
		if( StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) ||
			IsCubeFixed(xCo, yCo) )
		{
			return;
		}
		
		if( _cubeData[xCo, yCo] == null )
		{
			return;
		}
		
		GameCube script = _cubeData[xCo, yCo].GetComponent( typeof(GameCube)) as GameCube;
		if( script.IsNonDraggableCube() == true )
		{
			return;
		}
		
		
		int xScriptCo = script.GetCOX();
        int yScriptCo = script.GetCOY();		
		
		GameCube movingScrip = fruitObj.GetComponent(typeof(GameCube)) as GameCube;
		int movingxCo = movingScrip.GetCOX();
        int movingyCo = movingScrip.GetCOY();
		
		
		// Only the moving cube's TrappedType is tested, and a value of 2 cancels the swap even
		// after all target checks have passed.
		if( movingScrip.TrappedType == 2 )
		{
			return;
		}

		script.SetGameCoordinate(movingxCo,movingyCo);
        script.StartMoveSlow();
		
		movingScrip.SetGameCoordinate(xScriptCo,yScriptCo);
		movingScrip.StartMoveSlow();
	}
	
	public bool BugDestroyed {
		get { return _bugDestroyed; }
		set { _bugDestroyed = value; }
	}
	
	public bool IceHeartDestroyed {
		get { return _iceHeartDestroyed; }
		set { _iceHeartDestroyed = value; }
	}
	
	/// <summary>
	/// Spreads a bug from cell (xCo, yCo) to (tX, tY); both cells must lie within the window rows
	/// and the board columns. An empty target gets a new cube of type 27, and an occupied target
	/// has its cube turned into type 27. In both cases the cube is first placed at the source
	/// cell's position and then slides to the target, so it appears to travel out of the source.
	/// Returns true only when a cube was created or converted.
	/// </summary>
	public bool BugDuplicateToCube(int xCo, int yCo, int tX, int tY)
	{
        // Local switch for the debug logs below; set it to true to trace why a spread was refused.
        bool bLog = false;

        if (bLog)
        {
            Debug.Log("BugDuplicateToCube   enter [" + xCo + "," + yCo + "] to [" + tX + "," + tY + "]");
        }

		if( xCo < _currentWindowStartRow || xCo >= row )
		{
            if (bLog)
            {
                Debug.Log("BugDuplicateToCube   xco invalid");
            }					
			return false;
		}
		
		if( yCo < 0 || yCo >= colum )
		{
            if (bLog)
            {
                Debug.Log("BugDuplicateToCube   yco invalid");
			}			
			return false;
		}
		
		if( tX < _currentWindowStartRow || tX >= row )
		{
            if (bLog)
            {
                Debug.Log("BugDuplicateToCube   tx invalid");
			}			
			return false;
		}
		
		if( tY < 0 || tY >= colum )
		{
            if (bLog)
            {
                Debug.Log("BugDuplicateToCube   ty invalid");
			}			
			return false;
		}

        //if target position is empty, then spawn a bug cube
        if (_cubeData[tX, tY] == null)
        {
            // An empty target accepts a new cube only when _data holds 0 there and the cell is not
            // a wall, mushroom, foam, fixed foam or hat cell.
            if (_data[tX, tY] == 0 &&
                !StageManager.GetInstance().BackgroundBlockWall(tX, tY) &&
                !IsCubeMushroom(tX, tY) &&
                !IsCubeFoam(tX, tY) &&  //Added Foam as a blocker
                !IsCubeFoamFix(tX, tY) &&//Added Foam as a blocker
                !IsCubeHat(tX, tY)//Added Hat as a blocker						
              )
            {
				// The new cube is parented to _gamePanel with unit scale, placed at the source's
				// local position, and given the target as its game coordinate, so StartMoveSlow
				// carries it from source to target. It is added to allCubes before NotifyCubeBirth
				// reports it as type 27 at the target.
				GameObject cube = (GameObject)UnityEngine.Object.Instantiate(cubePrefab);
				cube.transform.parent = _gamePanel.transform;
				cube.transform.localScale = new Vector3(1, 1, 1);
				
				GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
				cubeScript.transform.localPosition = GetCubePosition(xCo, yCo);
				cubeScript.SetGameCoordinate(tX, tY);
				cubeScript.SetCubeType(27, false);
				cubeScript.StartMoveSlow();

				allCubes.Add(cube);
				
				NotifyCubeBirth(cube, 27, tX, tY);

				return true;
			}
            else
            {
                if (bLog)
                {
                    Debug.Log("BugDuplicateToCube   tx,ty null but can not duplicate to");
                }
            }

			return false;
		}
		
		// On an occupied target, cubes that refuse bug duplication and cubes that are moving,
		// destroying or falling are left alone, so this method does not convert a cube in the
		// middle of an animation.
		GameCube script = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        if (script.IsNonBugCanDuplicateCube())
        {
            if (bLog)
            {
                Debug.Log("BugDuplicateToCube   tx,ty IsNonBugCanDuplicateCube");
            }

			return false;
		}

		if( script.IsMoving() || script.IsDestroying() || script.IsFalling() )
        {
            if (bLog)
            {
                Debug.Log("BugDuplicateToCube   tx,ty IsMoving IsDestroying IsFalling");
            }
			return false;
		}
		
		// The existing cube is snapped to the source's position, converted, and then slides back
		// into its own cell, because its game coordinate is not changed. No NotifyCubeBirth is
		// sent, since no object is created.
		script.transform.localPosition = GetCubePosition(xCo,yCo);
		script.SetCubeType( 27, false );
		script.StartMoveSlow();

		return true;
	}
	
	/// <summary>
	/// Follows the same rules as BugDuplicateToCube but produces type 956 and plays the ice storm
	/// effect on the new or converted cube; it has no debug logging.
	/// </summary>
	public bool IceHeartDuplicateToCube(int xCo, int yCo, int tX, int tY)
	{
		if( xCo < _currentWindowStartRow || xCo >= row )
		{
			return false;
		}
		
		if( yCo < 0 || yCo >= colum )
		{
			return false;
		}
		
		if( tX < _currentWindowStartRow || tX >= row )
		{
			return false;
		}
		
		if( tY < 0 || tY >= colum )
		{
			return false;
		}
		
		if( _cubeData[tX, tY] == null )
		{
			// Same blocker list as the empty-target case in BugDuplicateToCube.
			if( _data[tX, tY] == 0 &&
				!StageManager.GetInstance().BackgroundBlockWall(tX, tY) &&
				!IsCubeMushroom(tX, tY) &&
				!IsCubeFoam(tX, tY) &&  //Added Foam as a blocker
				!IsCubeFoamFix(tX, tY) &&//Added Foam as a blocker
				!IsCubeHat(tX, tY)//Added Hat as a blocker
			  )
			{
				GameObject cube = (GameObject)UnityEngine.Object.Instantiate( cubePrefab );
				cube.transform.parent = _gamePanel.transform;	
				cube.transform.localScale = new Vector3(1,1,1);
				
				GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;										
				cubeScript.transform.localPosition = GetCubePosition(xCo,yCo);	
				cubeScript.SetGameCoordinate(tX,tY);
				cubeScript.SetCubeType( 956, false );
				cubeScript.StartMoveSlow();	
				cubeScript.PlayIceStormEffect();
				
				allCubes.Add( cube );
				
				NotifyCubeBirth( cube, 956, tX, tY );

				return true;
			}

			return false;
		}
		
		GameCube script = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
		if( script.IsNonBugCanDuplicateCube() )
		{
			return false;
		}

		if( script.IsMoving() || script.IsDestroying() || script.IsFalling() )
		{
			return false;
		}
		
		script.transform.localPosition = GetCubePosition(xCo,yCo);
		script.SetCubeType(956, false);
		script.StartMoveSlow();
		script.PlayIceStormEffect();

		return true;
	}

	
	/// <summary>
	/// Applies bomb type bType to the 3 by 3 block centred on (xCo, yCo), including the centre
	/// cell. Rows are limited to the 10-row window starting at _currentWindowStartRow rather than
	/// to row, and columns to the board. A cell is affected only when cubesTypeReflection is
	/// non-negative and cubesScriptReflection holds a script for it. NotifyPendingCheckIfCanSwitch
	/// runs once after the whole block, however many cells changed.
	/// </summary>
	public void NotifyBombAt(int xCo, int yCo, int bType, GameCube cubeScript)
	{
		int i,j;
		int randomNumber = 0;
		for(i = (xCo - 1); i <= (xCo + 1); i++)
		{
			for(j = (yCo - 1); j <= (yCo + 1); j++)
			{
				// Example: with the window starting at row 4, rows 4 to 13 are allowed, so a bomb
				// at row 4 skips row 3.
				if( i < _currentWindowStartRow || i >= (_currentWindowStartRow+10) )
				{
					continue;
				}
				
				if( j < 0 || j >= colum )
				{
					continue;
				}
				
				if( cubesTypeReflection[i,j] >= 0 &&
					cubesScriptReflection[i,j] != null 
				  )
				{
					switch( bType )
					{
					// Type 111 turns untrapped cubes of types 1 to 7, except 6, into type 27 and
					// reports each change with NotifyCubeTypeChangedNoCheck; cubes of type 6 or 8
					// in the block are left as they are.
					case 111:
						if( cubesScriptReflection[i,j].GetCubeType() >= 1 && cubesScriptReflection[i,j].GetCubeType() <= 7 && cubesScriptReflection[i,j].GetCubeType() != 6 && cubesScriptReflection[i,j].Trapped == false )
						{
							cubesScriptReflection[i,j].SetCubeType(27, false);
							NotifyCubeTypeChangedNoCheck( i,j, 27, cubesScriptReflection[i,j] );
						}
						break;
					// Type 136 puts a chain on every untrapped cube whatever its type, with the
					// chain chosen by the switch on randomNumber; no type-change notification is
					// sent.
					case 136:
						if( cubesScriptReflection[i,j].Trapped == false )
						{
							randomNumber = Random.Range(1,2);
							switch( randomNumber )
							{
							case 1:
								cubesScriptReflection[i,j].EnableChain1();
								break;
							case 2:
								cubesScriptReflection[i,j].EnableChain2();
								break;
							case 3:
								cubesScriptReflection[i,j].EnableChain3();
								break;
							case 4:
								cubesScriptReflection[i,j].EnableChain4();
								break;
							case 5:
								cubesScriptReflection[i,j].EnableChain5();
								break;
							}								
						}
						break;
					// Type 161 works like 136 but applies cloud chains.
					case 161:
						if( cubesScriptReflection[i,j].Trapped == false )
						{
							randomNumber = Random.Range(1,2);
							switch( randomNumber )
							{
							case 1:
								cubesScriptReflection[i,j].EnableChainCloud1();
								break;
							case 2:
								cubesScriptReflection[i,j].EnableChainCloud2();
								break;
							case 3:
								cubesScriptReflection[i,j].EnableChainCloud3();
								break;	
							}								
						}
						break;
					// Type 186 targets the same cubes as 111 and sets a type from 8 to 12 by the
					// switch on randomNumber, with OutputNum 1. The notification runs after the
					// switch and reports whatever type the cube then holds.
					case 186:
						if( cubesScriptReflection[i,j].GetCubeType() >= 1 && cubesScriptReflection[i,j].GetCubeType() <= 7 && cubesScriptReflection[i,j].GetCubeType() != 6 && cubesScriptReflection[i,j].Trapped == false )
						{
							randomNumber = Random.Range(1,2);
							switch( randomNumber )
							{
							case 1:
								cubesScriptReflection[i,j].SetCubeType( 8, false );
								cubesScriptReflection[i,j].OutputNum = 1;
								break;
							case 2:
								cubesScriptReflection[i,j].SetCubeType( 9, false );
								cubesScriptReflection[i,j].OutputNum = 1;
								break;
							case 3:
								cubesScriptReflection[i,j].SetCubeType( 10, false );
								cubesScriptReflection[i,j].OutputNum = 1;
								break;
							case 4:
								cubesScriptReflection[i,j].SetCubeType( 11, false );
								cubesScriptReflection[i,j].OutputNum = 1;
								break;
							case 5:
								cubesScriptReflection[i,j].SetCubeType( 12, false );
								cubesScriptReflection[i,j].OutputNum = 1;
								break;	
							}								
							NotifyCubeTypeChangedNoCheck(i,j , cubesScriptReflection[i,j].GetCubeType(), cubesScriptReflection[i,j] );
						}
						break;	
					}			
				}//end if
			}//end of for j
		}//end of for i
		// One call covers the whole blast, after every cell in the block has been handled.
		NotifyPendingCheckIfCanSwitch();
		
	}
	
	
	/// <summary>
	/// The setter accepts any value without clamping.
	/// </summary>
	public int CubeArrowMovingNum {
		get { return _cubeArrowMovingNum; }
		set { _cubeArrowMovingNum = value; }
	}
	
	/// <summary>
	/// Anything above zero counts as moving, so zero and any negative value both read as not
	/// moving.
	/// </summary>
	public bool IsCubeArrowMoving()
	{
		return ( _cubeArrowMovingNum > 0 );
	}
}
