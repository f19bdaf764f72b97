/*
 * Decides which band of board rows is on screen, and offers per-cell and whole-board queries about
 * cube kinds that feed that decision. Each IsCube* query checks a cell against row and colum,
 * reads the GameObject in _cubeData and asks its GameCube component one question. In stage mode 3,
 * CheckViewWindowMoving scans each active collection goal for the highest row holding a matching
 * cell and turns it into a start row five below. If the largest of these is below the current
 * start, it asks MoveViewWindowTo to slide there. Boards of at most ten rows never slide, because
 * the clip area covers the whole board. Taller boards begin by sliding to row - 10, and
 * _viewWindowSlipping blocks new checks while a slide runs.
 */
using Facebook.Unity;
using System;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Out-of-range indices or an empty cell give false rather than throwing, which lets
    /// CheckViewWindowMoving probe every cell without its own bounds checks. Each query of this
    /// shape below repeats the same three guards.
    /// </summary>
    public bool IsCubeCandyPot(int xCo, int yCo)
    {
        // xCo is checked against row and yCo against colum, so the first index of _cubeData is the
        // row and the second the column.
        if (xCo < 0 || xCo >= row)
            return false;
        if (yCo < 0 || yCo >= colum)
            return false;
        // An empty slot has no cube to ask, so it counts as not matching.
        if (_cubeData[xCo, yCo] == null)
            return false;
        // The GameObject is resolved to its GameCube component, which answers the type question.
        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCube.IsCandyPotCube();
    }

    /// <summary>
    /// Same guards as IsCubeCandyPot; used by the drifting bottle scan in CheckViewWindowMoving.
    /// </summary>
    public bool IsCubeDriftingBottle(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;

        if (yCo < 0 || yCo >= colum)
            return false;

        if (_cubeData[xCo, yCo] == null)
            return false;

        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCube.IsDriftingBottleCube();
    }

    /// <summary>
    /// Same guards as IsCubeCandyPot; used by the two-light scan.
    /// </summary>
    public bool IsCubeTwoLight(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;

        if (yCo < 0 || yCo >= colum)
            return false;

        if (_cubeData[xCo, yCo] == null)
            return false;

        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCube.IsTwoLightCube();
    }

    public bool IsCubeWasher(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;

        if (yCo < 0 || yCo >= colum)
            return false;

        if (_cubeData[xCo, yCo] == null)
            return false;

        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCube.IsWasherCube();
    }

    /// <summary>
    /// Same guards as IsCubeCandyPot, with the fire test on the cube.
    /// </summary>
    public bool IsCubeFire(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;

        if (yCo < 0 || yCo >= colum)
            return false;

        if (_cubeData[xCo, yCo] == null)
            return false;

        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCube.IsFireCube();
    }

    public bool IsCubeSoap(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;
        
        if (yCo < 0 || yCo >= colum)
            return false;
        
        if (_cubeData[xCo, yCo] == null)
            return false;
        
        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCube.IsSoapCube();
    }

    /// <summary>
    /// Same guards as the other queries, but the answer comes from the Trapped property rather than
    /// a type method.
    /// </summary>
    public bool IsCubeTrapped(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;
        
        if (yCo < 0 || yCo >= colum)
            return false;
        
        if (_cubeData[xCo, yCo] == null)
            return false;
        
        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCube.Trapped;
    }
    
    public bool IsCube6(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;
        
        if (yCo < 0 || yCo >= colum)
            return false;
        
        if (_cubeData[xCo, yCo] == null)
            return false;
        
        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        // Compares the raw value from GetCubeType with 6 instead of calling a named predicate; the
        // IsGatherCube6 scan relies on this.
        return gameCube.GetCubeType() == 6;
    }

    public bool IsCubePumpkin(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;

        if (yCo < 0 || yCo >= colum)
            return false;

        if (_cubeData[xCo, yCo] == null)
            return false;

        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCube.IsPumpkinCube();
    }

    public bool IsCubeHoneyPot(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
            return false;
        
        if (yCo < 0 || yCo >= colum)
            return false;
        
        if (_cubeData[xCo, yCo] == null)
            return false;
        
        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        return gameCube.IsHoneyPotCube();
    }

    /// <summary>
    /// Counts enemy cubes by walking the allCubes list rather than the _cubeData grid, so the cost
    /// grows with the number of cubes, not the board size.
    /// </summary>
    public int CubeEnemyNum()
    {
        GameCube gameCube;
        int num = 0;
        foreach (GameObject cube in allCubes)
        {
            gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsEnemyCube())
            {
                num++;
            }
        }

        return num;
    }

    public int CubeSpreadIceNum()
    {
        GameCube gameCube;
        int num = 0;
        
        // A null list counts as zero cubes.
        if (allCubes == null)
            return num;
        
        foreach (GameObject cube in allCubes)
        {
            gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsMuskSpreadIce())
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Counts piggy cubes in allCubes the same way CubeEnemyNum counts enemies.
    /// </summary>
    public int CubePiggyNum()
    {
        GameCube gameCube;
        int num = 0;
        foreach (GameObject cube in allCubes)
        {
            gameCube = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsPiggyCube())
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Lowest board row index currently in view; InitViewWindow sets it to 0 and MoveViewWindowTo
    /// changes it.
    /// </summary>
    public int CurrentWindowStartRow
    {
        get { return _currentWindowStartRow; }
    }

    /// <summary>
    /// Index one past the highest row in view.
    /// </summary>
    public int CurrentTopRow
    {
        get
        {
            // On stages taller than ten rows the window is ten rows tall, so the top is start +
            // 10; for example, start 6 gives 16.
            if (StageData.GetInstance().GetStageRow() > 10)
                return _currentWindowStartRow + 10;
            // Shorter stages show the whole board, so the value comes from
            // StageManager.GetToppestRow plus one.
            return StageManager.GetInstance().GetToppestRow() + 1;
        }
    }

    /// <summary>
    /// Called after play to decide whether the window start should drop so that remaining goal
    /// cells come into view. Each active goal is scanned from row - 1 downward and stops at its
    /// first hit, so only the highest matching row counts. That row minus 5, floored at 0, is a
    /// candidate, and maxY keeps the largest candidate. Example: goals left at rows 14 and 9 give
    /// candidates 9 and 4, so maxY is 9.
    /// </summary>
    public void CheckViewWindowMoving()
    {
        // A slide already under way must finish first; the target it was given stays in effect.
        if (IsViewWindowMoving())
            return;
        
        int tmpX = 0;
        // Starts at 0, so when no goal cell is found the result is 0 and a window whose start is
        // above 0 is sent to start row 0.
        int maxY = 0;
        int mode = StageManager.GetInstance().StageMode;
        switch (mode)
        {
            // Only this mode adjusts the window.
            case 3:
                // Scanning from the highest row index down makes the first hit the highest row
                // whose block needs gold and whose background is not gold yet.
                for (int k = row - 1; k >= 0; k--)
                {
                    for (int j = 0; j < colum; j++)
                    {
                        //有金砖还边沿没铲到
                        if (StageData.GetInstance().IsBlockNeedToGolden(k, j) && !StageManager.GetInstance().BackgroundGolden(k, j))
                        {
                            // The candidate start is five rows below the hit row. For example, a
                            // hit at row 12 gives 7, while a hit at row 3 gives -2, which is
                            // clamped to 0.
                            tmpX = k;
                            tmpX -= 5;
                            if (tmpX < 0)
                                tmpX = 0;
                            if (tmpX > maxY)
                                maxY = tmpX;
                            // Setting k to -1 ends the row loop once the current row's columns are
                            // done, so lower rows are never examined for this goal.
                            k = -1;
                            j = VIEW_WINDOW_MOVE_INIT_SPEED;
                        }
                    }
                }
                
                // Each further block repeats the same scan for one goal kind and runs only when
                // StageManager reports that goal as active.
                if (StageManager.GetInstance().IsGatherMud())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (StageManager.GetInstance().BackgroundMudAll(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                if (tmpX < 0)
                                    tmpX = 0;
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherChain())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeChainedSingle(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                if (tmpX < 0)
                                    tmpX = 0;
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherMushroom())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeMushroom(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                if (tmpX < 0)
                                    tmpX = 0;
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherFoam())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeFoam(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                if (tmpX < 0)
                                    tmpX = 0;
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherFoamFix())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeFoamFix(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                if (tmpX < 0)
                                    tmpX = 0;
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }
                
                if (StageManager.GetInstance().IsGatherEnemy())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeEnemy(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;

                                if (tmpX < 0)
                                    tmpX = 0;

                                if (tmpX > maxY)
                                    maxY = tmpX;

                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }
                
                // Balls are scanned only when HaveBallSpot returns false.
                if (StageManager.GetInstance().IsGatherBall() && !HaveBallSpot())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeBall(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                
                                if (tmpX < 0)
                                    tmpX = 0;
                                
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                // Eggy cells are scanned only when StageData.HaveEggyPot returns false.
                if (StageManager.GetInstance().IsGatherEggy() && !StageData.GetInstance().HaveEggyPot())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeEggy(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;

                                if (tmpX < 0)
                                    tmpX = 0;

                                if (tmpX > maxY)
                                    maxY = tmpX;

                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherPiggy())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubePiggy(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                            
                                if (tmpX < 0)
                                    tmpX = 0;
                            
                                if (tmpX > maxY)
                                    maxY = tmpX;
                            
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherUFO())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeUFO(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                            
                                if (tmpX < 0)
                                    tmpX = 0;
                            
                                if (tmpX > maxY)
                                    maxY = tmpX;
                            
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherMusk())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeMusked(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                
                                if (tmpX < 0)
                                    tmpX = 0;
                                
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherSpreadIce())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeSpreadIce(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                
                                if (tmpX < 0)
                                    tmpX = 0;
                                
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                } 
                
                if (StageManager.GetInstance().IsGatherCandy())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeCandyPot(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;

                                if (tmpX < 0)
                                    tmpX = 0;

                                if (tmpX > maxY)
                                    maxY = tmpX;

                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherDriftingBottle())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeDriftingBottle(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                
                                if (tmpX < 0)
                                    tmpX = 0;
                                
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                } 

                if (StageManager.GetInstance().IsGatherTwoLight())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeTwoLight(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                
                                if (tmpX < 0)
                                    tmpX = 0;
                                
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherFlower())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeFlower(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                if (tmpX < 0)
                                    tmpX = 0;
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }
                
                if (StageManager.GetInstance().IsGatherIceHeart())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeIceHeart(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                if (tmpX < 0)
                                    tmpX = 0;
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherCube6())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCube6(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;

                                if (tmpX < 0)
                                    tmpX = 0;

                                if (tmpX > maxY)
                                    maxY = tmpX;

                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                if (StageManager.GetInstance().IsGatherTrapped())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (IsCubeTrapped(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                if (tmpX < 0)
                                    tmpX = 0;
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                // Like the gold and mud scans, sand is found through a StageManager background
                // test rather than a cube query.
                if (StageManager.GetInstance().IsGatherSand())
                {
                    for (int k = row - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < colum; j++)
                        {
                            if (StageManager.GetInstance().BackgroundFrameSandAll(k, j))
                            {
                                tmpX = k;
                                tmpX -= 5;
                                if (tmpX < 0)
                                    tmpX = 0;
                                if (tmpX > maxY)
                                    maxY = tmpX;
                                k = -1;
                                j = VIEW_WINDOW_MOVE_INIT_SPEED;
                            }
                        }
                    }
                }

                // Only a lower start row triggers a move, so this method never raises the window
                // start. For example, with start 10, a maxY of 7 moves the window to 7, while a
                // maxY of 12 does nothing.
                if (maxY < _currentWindowStartRow)
                {
                    MoveViewWindowTo(maxY);
                }
                break;
            // Mode 13, like any mode with no case, leaves the window unchanged.
            case 13:

                break;
        }
    }

    /// <summary>
    /// Start-up runs only while gameInitFinished is false, so calls made after start-up has
    /// completed do nothing.
    /// </summary>
    public void CheckStartupViewWindowMove()
    {
        if (!gameInitFinished)
        {
            StartupViewWindowMove();
        }
    }

    /// <summary>
    /// A short board finishes start-up at once. A taller board only starts a slide to row - 10 and
    /// returns without setting gameInitFinished.
    /// </summary>
    public void StartupViewWindowMove()
    {
        // A board of ten rows or fewer fits the window, so start-up completes here.
        if (this.row <= 10)
        {
            gameInitFinished = true;
            // Time since the last match is measured from the start of play.
            lastMatchTime = DateTime.Now;
            CheckPigDuplicate();
            CheckTwoLight();
            CheckEmptyCubeAll();
            // Sets the pending can-switch flag and resets its frame counter to 0; the check itself
            // is not run here.
            _pendingCheckIfCanSwitch = true;
            _pendingCheckFrameIndex = 0;
            return;
        }

        // For example, row 18 gives a target start of 8, which puts rows 8 to 17 in view.
        MoveViewWindowTo(row - 10);
    }

    /// <summary>
    /// Puts every panel at offset 0 with start row 0, whatever the row count.
    /// </summary>
    public void InitViewWindow()
    {
        if (this.row <= 10)
        {
            SetViewWindowByY(0);
            _currentWindowStartRow = 0;
        }
        else
        {
            SetViewWindowByY(0);
            _currentWindowStartRow = 0;
        }
        // Captured after the panels are placed, so it matches the start-row-0 position.
        _orignalPosition = _gamePanel.transform.localPosition;
    }

    /// <summary>
    /// 消除以后，检查是否需要有matrix的变化
    /// </summary>
    /// <param name="startIndex">Start index.</param>
    public void MoveViewWindowTo(int startIndex = -1)
    {
        // A request for the current start row is ignored, so no flag changes. The default -1 never
        // equals a valid start, so a call with the default always proceeds.
        if (startIndex == _currentWindowStartRow)
        {
            return;
        }
        // Boards of ten rows or fewer snap to offset 0 at once instead of sliding.
        if (row <= 10)
        {
            SetViewWindowByY(0);
            // Logs the start row as it was before the reset to 0.
            Debug.Log("MoveViewWindowTo 1 _currentWindowStartRow=" + _currentWindowStartRow);
            _currentWindowStartRow = 0;
            // With no slide to wait for, CheckDisappearAll runs immediately.
            CheckDisappearAll();

            // Clears the slide flag so that IsViewWindowMoving returns false and
            // CheckViewWindowMoving can run again.
            _viewWindowSlipping = false;
        }
        else
        {
            // A negative index, including the default -1, selects row - 10, the highest start that
            // still shows ten rows; for example, row 15 gives 5.
            if (startIndex < 0)
            {
                _currentWindowStartRow = row - 10;
            }
            else
            {
                _currentWindowStartRow = startIndex;
            }
            // Only the target and the slide state are set here; no panel moves, and
            // CheckViewWindowMoving stays blocked until _viewWindowSlipping is cleared.
            _viewWindowSlipping = true;
            // Each new slide restarts at the initial speed.
            viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;
        }
    }

    /// <summary>
    /// 设置视窗到指定的Y，是+偏移
    /// </summary>
    /// <param name="yPos">Y position.</param>
    private void SetViewWindowByY(float yPos)
    {
        // On short boards only the clip regions change: each is centred at half the board height
        // and made ten units taller than the board. For example, acturalRow 9 and tileHeight 80
        // give a centre of 360 and a height of 730.
        if (row <= 10)
        {
            _gamePanel.clipRange = new Vector4(_gamePanel.clipRange.x, (acturalRow * tileHeight) / 2, _gamePanel.clipRange.z, acturalRow * tileHeight + 10);
            _backgroundPanel.clipRange = new Vector4(_backgroundPanel.clipRange.x, (acturalRow * tileHeight) / 2, _backgroundPanel.clipRange.z, (acturalRow) * tileHeight + 10);
            _backgroundTilePanel.clipRange = new Vector4(_backgroundTilePanel.clipRange.x, (acturalRow * tileHeight) / 2, _backgroundTilePanel.clipRange.z, (acturalRow) * tileHeight + 10);
            // Position is unchanged in this branch, so this records the current game panel
            // position.
            _orignalPosition = _gamePanel.transform.localPosition;
        }
        else
        {
            // The panels move to yPos, and the game, background and background-tile clip centres
            // shift by -yPos, so the visible area stays fixed on screen while the board slides
            // beneath it.
            _gamePanel.transform.localPosition = new Vector3(_gamePanel.transform.localPosition.x, yPos, _gamePanel.transform.localPosition.z);
            // The power panel only moves; its clip region is left as it was.
            _powerPanel.transform.localPosition = new Vector3(_powerPanel.transform.localPosition.x, yPos, _powerPanel.transform.localPosition.z);
            // Example: acturalRow 10, tileHeight 80 and yPos -240 give a clip centre of 240 + 400
            // = 640 and a height of 810.
            _gamePanel.clipRange = new Vector4(_gamePanel.clipRange.x, -(yPos) + (acturalRow * tileHeight) / 2, _gamePanel.clipRange.z, acturalRow * tileHeight + 10);

            _backgroundPanel.transform.localPosition = new Vector3(_backgroundPanel.transform.localPosition.x, yPos, _backgroundPanel.transform.localPosition.z);
            _backgroundPanel.clipRange = new Vector4(_backgroundPanel.clipRange.x, -(yPos) + (acturalRow * tileHeight) / 2, _backgroundPanel.clipRange.z, (acturalRow) * tileHeight + 10);

            _backgroundTilePanel.transform.localPosition = new Vector3(_backgroundTilePanel.transform.localPosition.x, yPos, _backgroundTilePanel.transform.localPosition.z);
            _backgroundTilePanel.clipRange = new Vector4(_backgroundTilePanel.clipRange.x, -(yPos) + (acturalRow * tileHeight) / 2, _backgroundTilePanel.clipRange.z, (acturalRow) * tileHeight + 10);
            // _orignalPosition follows the game panel to its new position.
            _orignalPosition = _gamePanel.transform.localPosition;
        }
    }

    /// <summary>
    /// window上下移动的时候的等待
    /// </summary>
    public bool IsViewWindowMoving()
    {
        // True from the start of a tall-board slide in MoveViewWindowTo until _viewWindowSlipping
        // is cleared; the short-board branch of MoveViewWindowTo clears it at once.
        return _viewWindowSlipping;
    }
}
