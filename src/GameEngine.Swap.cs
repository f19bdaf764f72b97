/*
 * Handles a player's drag on the board and the notifications raised when board objects are
 * destroyed or change, keeping two parallel grids in step: _data holds cube type codes and
 * _cubeData holds the cube objects. A drag passes a chain of guard checks, then either slides the
 * cube into an empty target cell at once or records swap state (super bomb target, power-cube
 * combination, dragged source cell) before calling Switch with the target. Destroy notifications
 * clear a cell, drop it from allCubes and call FallOneLevel, sometimes for a whole run of empty
 * cells above it. Several lookup helpers answer "is there a cube at (x, y)" either by scanning
 * allCubes or by reading the cubesTypeReflection/cubesScriptReflection grids, chosen by
 * _userCubesReflection. Many paths end by raising _pendingCheckIfCanSwitch with its frame counter
 * reset to 0.
 */
using UnityEngine;

using Facebook.Unity;

public partial class GameEngine : MonoBehaviour
{
    #region Public Method

    /// <summary>
    /// Entry point for a drag gesture: (xCo, yCo) is the pressed cube's cell, but the target is
    /// computed from _pressedCubeX/_pressedCubeY plus the direction code, so those fields must
    /// already hold the pressed cell. Any failed guard returns before a single grid entry is
    /// changed.
    /// </summary>
    public void NotifyCubeDragged(int xCo, int yCo, int direction, GameObject cube)
    {

        // The target starts at the pressed cell; the switch below moves exactly one coordinate by
        // one step.
        int tx = _pressedCubeX;
        int ty = _pressedCubeY;

        // The diagnostic logs in the guards are gated on this local flag; the few Debug.Log calls
        // further down that sit outside an if (showLog) block print on every drag that reaches
        // them.
        bool showLog = false;
        if (showLog)
        {
            Debug.Log("NotifyCubeDragged   enter [" + xCo + "," + yCo + "]" );
        }

        // The guards run from whole-game state (not playing, lose or victory animation, boss
        // attack, view window moving, pending result) down to board state (moving, falling or
        // destroying cubes, chained source, a switch in progress). The drag is accepted only when
        // every one of them passes. The source row must also fall inside the ten visible rows, so
        // with _currentWindowStartRow = 5 only rows 5 through 14 respond.
        if (!_gamePlaying || _loseAnimingFlag)
        {
            if (showLog)
            {
                Debug.Log("NotifyCubeDragged   _loseAnimingFlag");
            }            
            return;
        }


        //如果拖动的不是当前显示的方块直接返回
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged out ViewWindow");
            }          
            return;
        }


        //关卡完成时	
        if (victoryAnimingFlag || _victoryDialogAniming)
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged victoryAnimingFlag");
            }         
            return;
        }

        //BOSS战
        if (BossAtttacking)
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged  BossAtttacking");
            }         
            return;
        }

        if (IsViewWindowMoving())
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged ViewWindow moving");
            }         
            return;
        }

        //正在等待关卡完成
        if (_pendingGameLose || _pendingGameVictory || _gamePendingV)
        {

            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged _pendingGameVictory");
            } 

                return;
        }


        //如果有方块正在移动或下落时，不响应拖动
        if (HaveMovingCubes())
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged HaveMovingCubes");
            }

            return;
        }


        //如果有方块正在消除时候，不允许移动
        if (DestroyingCubes)
        {

            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged DestroyingCubes");
            }

            return;
        }

        //如果点击的位置是一个正在消除中的方块，直接返回
        if (ISDestroying(xCo, yCo))
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged ISDestroying(xCo,yCo)");
            }

            return;
        }

        if (IsCubeChained(xCo, yCo))
        {
            if(showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged BackgroundBlockDChain");
            }

            return;
        }

        if (_switching)
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged _switching");
            }

            return;
        }

        // The lose condition is checked only after every other guard has passed; a loss found here
        // starts the pending-lose flow in place of the move.
        if (StageManager.GetInstance().CheckLose())
        {
            GameLosePending();
            return;
        }

        // Direction codes map to one-cell steps: 1 is x+1, 2 is x-1, 3 is y-1, 4 is y+1, and 0
        // means no direction and ends the drag. Any other value leaves the target equal to the
        // pressed cell.
        switch (direction)
        {
            case 0:

                if (showLog)
                {
                    Debug.Log("GameEngine NotifyCubeDragged TOUCH_DIRECTION_NONE");
                }

                return;
            case 3:
                ty = _pressedCubeY - 1;
                break;
            case 4:
                ty = _pressedCubeY + 1;
                break;
            case 2:
                tx = _pressedCubeX - 1;
                break;
            case 1:
                tx = _pressedCubeX + 1;
                break;
        }

        //如果试图换取的当前窗口视野外的方块，直接返回
        if (tx < _currentWindowStartRow || tx >= _currentWindowStartRow + 10)
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged tx=" + tx + ",_currentWindowStartRow");
            }         
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged _pressedCubeX=" + _pressedCubeX + ",_pressedCubeY=" + _pressedCubeY);
            }

            return;
        }


        // The target row has already been checked against the ten-row window; the column must lie
        // in 0..colum-1 so the grid reads below stay inside the arrays.
        if (ty < 0 || ty >= colum)
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged tx<0");
            } 

            return;
        }

        // A chained target blocks the drag unless its chain is the lock kind, which may still
        // accept a key cube further down.
        if (IsCubeChained(tx, ty) && !IsCubeLockChained(tx, ty))
        {

            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged BackgroundBlockDChain(tx,ty)");
            }

            return;
        }

        // The GameCube component of the dragged object drives both the draggability check and
        // every later type or power query.
        GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

        //如果拖动的是一个不可滑动的方块,返回
        if (cubeScript.IsNonDraggableCube())
        {

            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged  IsNonDraggableCube");
            } 

            return;
        }

        //如果拖动一个大宝石到一个空白方块位置,那么直接成功
        if (_data[tx, ty] == 0 && _cubeData[tx,ty] == null && !StageManager.GetInstance().BackgroundBlockWall(tx, ty))
        {
            // Empty-target path: the cell has type 0, no object and no wall, so the cube moves on
            // its own with no swap. Its new coordinate is set, the move animation starts, the cell
            // is remembered in moveBlankCubeX/Y, and the source cell is cleared in both grids.
            cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
            cubeScript.SetGameCoordinate(tx, ty);
            cubeScript.StartMoveSwitch();
            moveBlankCubeX = tx;
            moveBlankCubeY = ty;
            _data[xCo, yCo] = 0;
            _cubeData[xCo, yCo] = null;
            //下落分为俩种情况:1、如果上面有OBJECT，2、上面为空方块

            if (direction != 1)
            {
                // The source cell is refilled from above, except for direction 1, where the cube
                // moves to x+1.
                FallOneLevel(xCo, yCo);
            }

            //关闭训练引导
            if (UserManager.GetInstance().Stage == 2)
            {
                // The training banner is closed only when the user's stage is 2; the hint is
                // hidden on every successful move.
                MessageWindow.GetInstance().CloseTrainingBanner();
            }

            GameHint.GetInstance().Hide();

            return;
        }

        // A real swap follows, so the blank-move target is reset to -1 to mark that no blank move
        // is in progress.
        moveBlankCubeX = -1;
        moveBlankCubeY = -1;

        // A negative type code or a missing object at the target ends the drag and writes a log
        // line that ignores showLog.
        if (_data[tx, ty] < 0)
        {
            Debug.Log("_data[tx,ty]==null");
            return;
        }

        if (_cubeData[tx, ty] == null)
        {
            Debug.Log("_cubeData[tx,ty]==null");
            return;
        }

        //如果目标位置是一个不可滑动的方块,返回
        GameCube targetCube = _cubeData[tx, ty].GetComponent(typeof(GameCube)) as GameCube;
        // A target that is moving, falling, being destroyed or covered cannot take part in a swap.
        if(targetCube.IsMoving() || targetCube.IsFalling() || targetCube.IsDestroying() || targetCube.Covered)
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.Covered");
            } 

            return;
        }

        // A key cube dragged onto a chain lock starts the lock's key animation, using the offset
        // from target to dragged cube, and then destroys the key. The method then goes on with the
        // remaining checks.
        if(targetCube.IsChainLock() && cubeScript.IsKeyCube())
        {
            targetCube.LockKeyMoveInStart(cubeScript.transform.localPosition.x - targetCube.transform.localPosition.x, cubeScript.transform.localPosition.y - targetCube.transform.localPosition.y);
            cubeScript.DestroyMeKey();
        }

        if(targetCube.IsBlackHole())       
        {
            // A black hole absorbs the dragged cube only while BlackHoleSize is above 0, and only
            // if its hole type is -1 or equals the dragged cube's type. Even then the dragged type
            // must be one of the codes listed below.
            if(targetCube.BlackHoleSize > 0)
            if (targetCube.GetHoleType() == -1 || targetCube.GetHoleType() == cubeScript.GetCubeType())
            {
                if (cubeScript.GetCubeType() == 1 ||
                    cubeScript.GetCubeType() == 2 ||
                    cubeScript.GetCubeType() == 3 ||
                    cubeScript.GetCubeType() == 4 ||
                    cubeScript.GetCubeType() == 5 ||
                    cubeScript.GetCubeType() == 6 ||
                    cubeScript.GetCubeType() == 7 ||
                    cubeScript.GetCubeType() == 32 ||
                    cubeScript.GetCubeType() == 33
                    )
                {
                    targetCube.BlackHoleJewelMoveInStart(cubeScript.transform.localPosition.x - targetCube.transform.localPosition.x, cubeScript.transform.localPosition.y - targetCube.transform.localPosition.y, cubeScript.GetCubeType());
                    cubeScript.DestroyMeNoDelay();
                }

            }
        }


        // A case cube absorbs the dragged cube only while it is not full and its case type equals
        // the dragged cube's type; the same offset drives the move-in animation.
        if(targetCube.IsCaseCube())
        {
            if(!targetCube.CaseFull() && targetCube.GetCaseCubeType() == cubeScript.GetCubeType())
            {
                targetCube.CaseJewelMoveInStart(cubeScript.transform.localPosition.x - targetCube.transform.localPosition.x, cubeScript.transform.localPosition.y - targetCube.transform.localPosition.y);
                cubeScript.DestroyMeNoDelay();
            }
        }

        // A non-draggable target ends the drag here, after any key, black hole or case absorption
        // above has already been started.
        if (targetCube.IsNonDraggableCube())
        {
            return;
        }

        // Super bomb target state is rebuilt for this drag, and neither order of a super bomb and
        // a diamond cube is allowed to go further.
        ResetStoreTrappedTargetsEx();

        if (cubeScript.IsPowerSuperBomb() && targetCube.IsDiamondCube())
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.IsDiamondCube()");
            }

            return;
        }

        if (targetCube.IsPowerSuperBomb() && cubeScript.IsDiamondCube())
        {
            if (showLog)
            {
                Debug.Log("GameEngine NotifyCubeDragged cubeScript.IsDiamondCube()");
            }

            return;
        }

        // When the dragged cube is the super bomb, the target's object, type, script and power
        // type are stored as the bomb's target. A target whose type equals one of the two trapped
        // fruit types sets the matching selected flag.
        if(cubeScript.IsPowerSuperBomb())
        {
            _superBombTargetCube = _cubeData[tx, ty];

            _superBombTargetCubeType = targetCube.GetCubeType();

            _superTargetCubeScript = targetCube;

            if (_superBombTargetCubeType == _trappedFruit1Type)
            {
                _trapped1FruitSelected = true;
            }
            if (_superBombTargetCubeType == _trappedFruit2Type)
            {
                _trapped2FruitSelected = true;
            }
            _superBombTargetPowerType = targetCube.GetPowerType();
        }

        // The same record is made with the roles reversed when the target is the super bomb, so
        // its target becomes the dragged cube. If both are super bombs, this second block
        // overwrites the first.
        GameCube tmpTargetCubeScript = cubeScript;

        // cubeScript is reused here for the target cube and is reset to the dragged cube a few
        // lines later.
        cubeScript = _cubeData[tx, ty].GetComponent(typeof(GameCube)) as GameCube;
        if (cubeScript.IsPowerSuperBomb())
        {
            _superBombTargetCube = cube;

            Debug.Log("GameEngine   NotfiyCubeDragged   store target cube 2");

            _superBombTargetCubeType = tmpTargetCubeScript.GetCubeType();

            _superTargetCubeScript = tmpTargetCubeScript;

            if (_superBombTargetCubeType == _trappedFruit1Type)
            {
                _trapped1FruitSelected = true;
            }
            if (_superBombTargetCubeType == _trappedFruit2Type)
            {
                _trapped2FruitSelected = true;
            }
            _superBombTargetPowerType = tmpTargetCubeScript.GetPowerType();

            Debug.Log("NotifycubeDragged 1   store targetcube  enter   power type=" + tmpTargetCubeScript.GetPowerType());
        }

        // The source cell is rewritten with the dragged cube's type and object before Switch, so
        // both grids agree on the pre-swap state.
        cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
        _data[xCo, yCo] = cubeScript.GetCubeType();
        _cubeData[xCo, yCo] = cube;

        // Two power cubes swapped together set _powerCubesCombine and keep both power types. Their
        // scripts are stored only when both are super bombs; otherwise they are set to null so old
        // references do not carry over.
        if (cubeScript.IsPowerCube() && targetCube.IsPowerCube())
        {
            _powerCubesCombine = true;
            _powerCubeType1 = cubeScript.GetPowerType();
            _powerCubeType2 = targetCube.GetPowerType();

            if (cubeScript.IsPowerSuperBomb() && targetCube.IsPowerSuperBomb())
            {
                _powerCubeScript1 = cubeScript;
                _powerCubeScript2 = targetCube;
            }
            else
            {
                _powerCubeScript1 = null;
                _powerCubeScript2 = null;
            }

        }
        else
        {
            _powerCubesCombine = false;
        }

        // The source cell is stored in shared fields because Switch below is called with only the
        // target coordinates.
        _draggedCubeX = xCo;
        _draggedCubeY = yCo;

        ResetBackgroundBlockFlags();

        GameHint.GetInstance().Hide();

        // Each user move restarts the match clock and sets the score factor back to 1.
        lastMatchTime = System.DateTime.Now;
        scoreFactor = 1;

        // These flags mark the coming swap as user-made and not yet matched, and the three
        // destroyed flags start false for this move.
        _userDragFlag = true;
        _userDragMatched = false;

        if (showLog)
        {
            Debug.Log("NotifyCubeDragged swich cueb leave  playing=" + _gamePlaying + ", pause=" + _gamePause);
        } 

        BugDestroyed = false;
        SpreadIceDestroyed = false;
        IceHeartDestroyed = false;


        // Switch runs only after all of the shared state above is set; the sound effect is then
        // played with VIEW_WINDOW_MOVE_INIT_SPEED passed through as its second argument.
        Switch(tx, ty);

        MusicManager.GetInstance().PlaySE(10, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
    }

    /// <summary>
    /// Clears a cell and refills it. If the cell just above (x-1) is inside the window and also
    /// empty, open, unfixed and without a cube, the fall is started for this cell and then for each
    /// empty open cell further up.
    /// </summary>
    public void NotifyMushroomDestroyed(int xCo, int yCo, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;

        // xCo > _currentWindowStartRow keeps the x-1 read inside the window, and && stops before
        // any neighbour check on the top visible row.
        if(xCo > _currentWindowStartRow && 
            (!StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)
            && !IsCubeFixed(xCo-1, yCo) && !HaveCubeWithTarget(xCo-1, yCo)
            && _data[xCo - 1, yCo] == 0))
        {
            _data[xCo, yCo] = 0;
            FallOneLevel(xCo, yCo);

            //如果上面有空洞，继续掉落上面的方块            
            int tSize = 0;
            // Walks upward through consecutive empty, unwalled, unfixed, cube-free cells and stops
            // at the first cell that fails any test. Example: xCo = 7, start row 3, rows 6 and 5
            // empty, row 4 holding a cube gives FallOneLevel at 7, 6 and 5.
            for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
            {
                if (_data[i, yCo] == 0 &&
                    !StageManager.GetInstance().BackgroundBlockWall(i, yCo)
                    && !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo))
                {
                    tSize++;
                    FallOneLevel(i, yCo);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            FallOneLevel(xCo, yCo);
        }

    }

    /// <summary>
    /// Same refill logic as the four-argument NotifyMushroomDestroyed: clears the cell, then drops
    /// it alone or together with the run of empty open cells above it.
    /// </summary>
    public void NotifyWallDestroyed(int xCo, int yCo, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;

        if (xCo > _currentWindowStartRow &&
            (!StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)
            && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo)
            && _data[xCo - 1, yCo] == 0))
        {
            _data[xCo, yCo] = 0;
            FallOneLevel(xCo, yCo);

            //如果上面有空洞，继续掉落上面的方块            
            int tSize = 0;
            for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
            {
                if (_data[i, yCo] == 0 &&
                    !StageManager.GetInstance().BackgroundBlockWall(i, yCo)
                    && !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo))
                {
                    tSize++;
                    FallOneLevel(i, yCo);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            FallOneLevel(xCo, yCo);
        }
    }

    /// <summary>
    /// Each counter below scans allCubes once and counts the cubes that match one predicate; with
    /// an empty list the result is 0.
    /// </summary>
    public int GetFlowerNum()
    {
        GameCube tGameCube;

        int _flowerCount = 0;

        foreach (GameObject obj in allCubes)
        {
            tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

            if (tGameCube.IsFlowerCube())
            {
                _flowerCount++;
            }
        }

        return _flowerCount;
    }


    public int GetIceHeartNum()
    {
        GameCube tGameCube;

        int _count = 0;

        foreach (GameObject obj in allCubes)
        {
            tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

            if (tGameCube.IsIceHeartCube())
            {
                _count++;
            }
        }

        return _count;
    }

    public int GetMuskNum()
    {
        int num = 0;
        GameCube tGameCube;
        foreach(GameObject obj in allCubes)
        {
            tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

            if(tGameCube.IsMusked())
            {
                num++;
            }
        }


        return num;
    }

    /// <summary>
    /// A cube counts once even if more than one of the five chain checks were true.
    /// </summary>
    public int GetChainedNum()
    {
        int num = 0;
        GameCube tGameCube;
        foreach (GameObject obj in allCubes)
        {
            tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

            if ( tGameCube.IsChain1() || tGameCube.IsChain2() || tGameCube.IsChain3() || tGameCube.IsChain4() || tGameCube.IsChain5() )
            {
                num++;
            }
        }


        return num;
    }

    public int GetMushroomNum()
    {
        GameCube tGameCube;


        int mushroomCount = 0;

        foreach (GameObject obj in allCubes)
        {
            tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

            if (tGameCube.IsMushroomCube())
            {
                mushroomCount++;
            }
        }

        return mushroomCount;

    }


    public int GetFoamNum()
    {
        GameCube tGameCube;

        int _foamCount = 0;

        foreach (GameObject obj in allCubes)
        {
            tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

            if (tGameCube.IsFoamCube())
            {
                _foamCount++;
            }
        }

        return _foamCount;

    }

    public int GetFoamFixNum()
    {
        GameCube tGameCube;

        int _foamCount = 0;

        foreach (GameObject obj in allCubes)
        {
            tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

            if (tGameCube.IsFoamCubeFix())
            {
                _foamCount++;
            }
        }

        return _foamCount;

    }



    public int GetCloudWallNum()
    {
        GameCube tGameCube;

        int _cloudWallCount = 0;

        foreach (GameObject obj in allCubes)
        {
            tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

            if (tGameCube.IsCloudWallCube())
            {
                _cloudWallCount++;
            }
        }

        return _cloudWallCount;
    }

    /// <summary>
    /// Reports a cube at (x, y) but ignores non-normal target cubes, chained cubes and musked
    /// cubes. With _userCubesReflection off it scans allCubes for the first cube that is not
    /// ignored and has those coordinates; with it on it reads the reflection grids.
    /// </summary>
    private bool HaveCubeWithTargetExChained(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {
            GameCube tGameCube;

            foreach (GameObject obj in allCubes)
            {
                tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

                if (tGameCube.IsNonNormalCubeWithTarget())
                {
                    continue;
                }

                if (tGameCube.IsChained())
                {
                    continue;
                }

                if (tGameCube.IsMusked())
                {
                    continue;
                }

                if (tGameCube.GetCOX() == xCo && tGameCube.GetCOY() == yCo)
                {
                    return true;
                }
            }

            return false;

        }

        // Bounds are checked only on the grid path; the scan path simply finds nothing for
        // coordinates off the board.
        if (xCo < 0 || xCo >= row)
        {
            return false;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }


        // A type code above 0 in cubesTypeReflection marks an occupied cell; its script in
        // cubesScriptReflection is then tested against the same exclusions as the scan.
        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            GameCube tGameCube = cubesScriptReflection[xCo, yCo];

            if (tGameCube.IsNonNormalCubeWithTarget())
            {
                return false;
            }

            if (tGameCube.IsChained())
            {
                return false;
            }

            if (tGameCube.IsMusked())
            {
                return false;
            }

            return true;
        }


            return false;
    }

    /// <summary>
    /// Returns the local y of the cube at (x, y), raised to at least row * tileHeight - tileHeight
    /// / 2, or -1 when there is no cube. Example: row = 9, tileHeight = 80 gives a floor of 680, so
    /// a cube at y = 500 reports 680 and one at y = 700 reports 700.
    /// </summary>
    private float GetCubePosYWithTarget(int xCo, int yCo)
    {

        if (!_userCubesReflection)
        {

            GameCube tGameCube;

            foreach (GameObject obj in allCubes)
            {
                tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

                if (tGameCube.GetCOX() == xCo && tGameCube.GetCOY() == yCo)
                {
                    // Both lookup paths apply the same floor, so the result does not depend on
                    // _userCubesReflection.
                    if (tGameCube.transform.localPosition.y < row * tileHeight - tileHeight/2)
                    {
                        return row * tileHeight - tileHeight / 2;
                    }

                    return tGameCube.transform.localPosition.y;
                }
            }

            return -1;

        }

        if (xCo < 0 || xCo >= row)
        {
            return -1;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return -1;
        }

        if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
        {
            if (cubesScriptReflection[xCo, yCo].transform.localPosition.y < row * tileHeight - tileHeight / 2)
            {
                return row * tileHeight - tileHeight / 2;
            }

            return cubesScriptReflection[xCo, yCo].transform.localPosition.y;

        }


        return -1;
    }

    /// <summary>
    /// Like HaveCubeWithTargetExChained, but the cubes skipped are non-normal target cubes and
    /// those being destroyed; chained and musked cubes count.
    /// </summary>
    private bool HaveCubeWithTargetExDestroying(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {

            GameCube tGameCube;

            foreach (GameObject obj in allCubes)
            {
                tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

                if (tGameCube.IsNonNormalCubeWithTarget())
                {
                    continue;
                }

                if (tGameCube.IsDestroying())
                {
                    continue;
                }

                if (tGameCube.GetCOX() == xCo && tGameCube.GetCOY() == yCo)
                {
                    return true;
                }
            }

            return false;

        }

        if (xCo < 0 || xCo >= row)
        {
            return false;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }

        if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
        {
            GameCube tGameCube = cubesScriptReflection[xCo, yCo];

            if (tGameCube.IsNonNormalCubeWithTarget())
            {
                return false;
            }

            if (tGameCube.IsDestroying())
            {
                return false;
            }

            return true;
        }


        return false;
    }

    /// <summary>
    /// Returns the cube's actual local y with no floor, or -1 when the cell is off the board or
    /// empty.
    /// </summary>
    public float GetCubePosYWithTargetEx(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {
            GameCube tGameCube;

            foreach (GameObject obj in allCubes)
            {
                tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

                if (tGameCube.GetCOX() == xCo && tGameCube.GetCOY() == yCo)
                {
                    return tGameCube.transform.localPosition.y;
                }
            }

            return -1;
        }


        if (xCo < 0 || xCo >= row)
        {
            return -1;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return -1;
        }

        if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
        {
            GameCube tGameCube = cubesScriptReflection[xCo, yCo];

            return tGameCube.transform.localPosition.y;

        }

        return -1;
    }


    /// <summary>
    /// Counts any cube at (x, y) with no type exclusions; on the grid path only the type code is
    /// tested.
    /// </summary>
    private bool HaveCubeWithTargetAbsolute(int xCo, int yCo)
    {

        if (!_userCubesReflection)
        {
            GameCube tGameCube;

            foreach (GameObject obj in allCubes)
            {
                tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

                if (tGameCube.GetCOX() == xCo && tGameCube.GetCOY() == yCo)
                {
                    return true;
                }
            }

            return false;

        }

        if (xCo < 0 || xCo >= row)
        {
            return false;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }

        if (cubesTypeReflection[xCo, yCo] > 0)
         {
            return true;            
        }

        return false;
    }

    /// <summary>
    /// The general occupancy test used by the refill walks: only non-normal target cubes are
    /// ignored.
    /// </summary>
    private bool HaveCubeWithTarget(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {

            GameCube tGameCube;

            foreach (GameObject obj in allCubes)
            {
                tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

                if (tGameCube.IsNonNormalCubeWithTarget())
                {
                    continue;
                }

                if (tGameCube.GetCOX() == xCo && tGameCube.GetCOY() == yCo)
                {
                    return true;
                }
            }

            return false;

        }

        if (xCo < 0 || xCo >= row)
        {
            return false;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }

        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            GameCube tGameCube = cubesScriptReflection[xCo, yCo];

            if (tGameCube.IsNonNormalCubeWithTarget())
            {
                return false;
            }

            return true;
        }


        return false;
    }

    /// <summary>
    /// Returns the same cube that HaveCubeWithTarget would detect, or null where it would return
    /// false.
    /// </summary>
    public GameCube GetCubeWithTarget(int xCo, int yCo)
    {
        if (!_userCubesReflection)
        {

            GameCube tGameCube;

            foreach (GameObject obj in allCubes)
            {
                tGameCube = obj.GetComponent(typeof(GameCube)) as GameCube;

                if (tGameCube.IsNonNormalCubeWithTarget())
                {
                    continue;
                }

                if (tGameCube.GetCOX() == xCo && tGameCube.GetCOY() == yCo)
                {
                    return tGameCube;
                }
            }

            return null;

        }

        if (xCo < 0 || xCo >= row)
        {
            return null;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return null;
        }

        if (cubesTypeReflection[xCo, yCo] > 0)
        {
            GameCube tGameCube = cubesScriptReflection[xCo, yCo];

            if (tGameCube.IsNonNormalCubeWithTarget())
            {
                return null;
            }

            return tGameCube;
        }


        return null;
    }



    /// <summary>
    /// Requests a recheck of whether any switch is possible by raising the flag and restarting its
    /// frame counter; other notify methods set the same pair inline.
    /// </summary>
    public void NotifyPendingCheckIfCanSwitch()
    {
        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Clears the cell, removes the object from allCubes and reports the destroyed cube before one
    /// FallOneLevel. Unlike the mushroom and bug versions, it never walks up the column.
    /// </summary>
    public void NotifyBallDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        // Removing the object from allCubes first keeps the scan-based lookups and the counters
        // from still finding it during the fall.
        allCubes.Remove(cube);

        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);

        FallOneLevel(xCo, yCo);

        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Overload that also removes the object and reports its destruction, then applies the same
    /// column refill as the four-argument version.
    /// </summary>
    public void NotifyMushroomDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        allCubes.Remove(cube);

        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);

        if (xCo > _currentWindowStartRow &&
            (!StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)
            && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo)
            && _data[xCo - 1, yCo] == 0))
        {
            _data[xCo, yCo] = 0;
            FallOneLevel(xCo, yCo);

            //如果上面有空洞，继续掉落上面的方块            
            int tSize = 0;
            for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
            {
                if (_data[i, yCo] == 0 &&
                    !StageManager.GetInstance().BackgroundBlockWall(i, yCo)
                    && !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo))
                {
                    tSize++;
                    FallOneLevel(i, yCo);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            FallOneLevel(xCo, yCo);
        }
    }

    /// <summary>
    /// Bug removal uses the same sequence as the object-taking mushroom overload: grid clear, list
    /// removal, destroy notice, then the column refill.
    /// </summary>
    public void NotifyBugDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        allCubes.Remove(cube);

        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);


        if (xCo > _currentWindowStartRow &&
            (!StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)
            && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo)
            && _data[xCo - 1, yCo] == 0))
        {
            _data[xCo, yCo] = 0;
            FallOneLevel(xCo, yCo);

            //如果上面有空洞，继续掉落上面的方块            
            int tSize = 0;
            for (int i = xCo - 1; i >= _currentWindowStartRow; i--)
            {
                if (_data[i, yCo] == 0 &&
                    !StageManager.GetInstance().BackgroundBlockWall(i, yCo)
                    && !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo))
                {
                    tSize++;
                    FallOneLevel(i, yCo);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            FallOneLevel(xCo, yCo);
        }
    }

    /// <summary>
    /// Enemy removal matches ball removal: a single FallOneLevel followed by a switch recheck
    /// request.
    /// </summary>
    public void NotifyEnemyDestroyed(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        _data[xCo, yCo] = 0;
        allCubes.Remove(cube);

        GetInstance().NotifyDestroyCubes(xCo, yCo, cube);

        FallOneLevel(xCo, yCo);

        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// (lastX, lastY) falls back to the egg's own cell when either coordinate is out of range; both
    /// are replaced together, so a bad lastY also discards lastX.
    /// </summary>
    public void NotifyEggGrowedAt(int xCo, int yCo, GameObject cube, int lastX, int lastY)
    {
        if (lastX < 0 || lastX > row)
        {
            lastX = xCo;
            lastY = yCo;
        }

        if (lastY < 0 || lastY > colum)
        {
            lastX = xCo;
            lastY = yCo;
        }

        //消除泥巴
        NotifyMudDestroyed(lastX, lastY);
    }


    /// <summary>
    /// Checks the four neighbours of (lastX, lastY) for walls of the trapped cube's type. The side
    /// codes match the drag directions: x-1 uses 2, x+1 uses 1, y-1 uses 3 and y+1 uses 4.
    /// </summary>
    public void NotifyTrappedCubeDestroyed(int xCo, int yCo, GameCube cube, int lastX, int lastY)
    {
        CheckDestroyTypeWall(lastX - 1, lastY, cube.GetCubeType(), 2);
        CheckDestroyTypeWall(lastX + 1, lastY, cube.GetCubeType(), 1);
        CheckDestroyTypeWall(lastX, lastY - 1, cube.GetCubeType(), 3);
        CheckDestroyTypeWall(lastX, lastY + 1, cube.GetCubeType(), 4);
    }


    /// <summary>
    /// Writes the new type into _data before NotifyCubeTypeChange, so the type grid already shows
    /// the mushroom when that call runs; out-of-range coordinates change nothing.
    /// </summary>
    public void NotifyCubeChangeToMushroom(int xCo, int yCo, GameObject cube)
    {
        if (xCo < 0 || xCo > row)
            return;

        if (yCo < 0 || yCo > colum)
            return;

        GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
        _data[xCo, yCo] = cubeScript.GetCubeType();

        NotifyCubeTypeChange(xCo, yCo, cube, cubeScript.GetCubeType());

        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// After the same lastX/lastY fallback as eggs, the origin cell either loses its mud or, if
    /// NotifyMudDestroyed returns false, is marked gold. The four neighbour walls are checked only
    /// when checkWall is true, which is the default.
    /// </summary>
    public void NotifyCubeChangeToPowerCube(int xCo, int yCo, GameCube cube, int lastX, int lastY, bool checkWall = true)
    {
        if (lastX < 0 || lastX > row)
        {
            lastX = xCo;
            lastY = yCo;
        }

        if (lastY < 0 || lastY > colum)
        {
            lastX = xCo;
            lastY = yCo;
        }

        if (NotifyMudDestroyed(lastX, lastY))
        {

        }
        else
        {
            // The gold tile sprite is tinted opaque white and marked changed so NGUI redraws it;
            // its sprite name is replaced only in SJQMode.
            StageManager.GetInstance().SetBackgroundGold(lastX, lastY);
            if (_backgroundTileBlockSprite[lastX, lastY] != null)
            {
                if (SJQMode)
                {
                    _backgroundTileBlockSprite[lastX, lastY].spriteName = "CubeBg4";
                }

                _backgroundTileBlockSprite[lastX, lastY].color = new Color(1, 1, 1, 1);
                _backgroundTileBlockSprite[lastX, lastY].MarkAsChanged();
            }
        }

        if(checkWall)
        {
            CheckDestroyTypeWall(lastX - 1, lastY, cube.GetCubeType(), 2);
            CheckDestroyTypeWall(lastX + 1, lastY, cube.GetCubeType(), 1);
            CheckDestroyTypeWall(lastX, lastY - 1, cube.GetCubeType(), 3);
            CheckDestroyTypeWall(lastX, lastY + 1, cube.GetCubeType(), 4);
        }

        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Lowers the bottom border of a cell by at most one level per call. A per-cell flag makes
    /// every later call for the same cell return at once, so one cell cannot lose several levels.
    /// </summary>
    public void NotifyBorderDestroyedBottom(int xCo, int yCo)
    {
        if (xCo < 0 || xCo > row)
            return;

        if (yCo < 0 || yCo > colum)
            return;

        if (_backgroundFrameBorderBottomDestroyFlag[xCo, yCo])
            return;

        _backgroundFrameBorderBottomDestroyFlag[xCo, yCo] = true;
        // Level 1 goes to 0: the effect plays at the border's position before its object is
        // destroyed, since the position is read from that object.
        if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderBottom0(xCo, yCo);
            UISprite tBorder = _backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
   
            PlayBorderDowngradeEffect(tBorder.transform.position);

            Object.Destroy(tBorder.gameObject);

            return;
        }

        // Levels 2, 3 and 4 each drop by one, swap the sprite to the one for the new level and
        // play the same effect; the checks run from level 1 upward, and the first match returns.
        if (StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderBottom1(xCo, yCo);
            UISprite tBorder = _backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
            tBorder.spriteName = "CubeBlockBorder1-A";

            PlayBorderDowngradeEffect(tBorder.transform.position);            

            return;
        }

        if (StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderBottom2(xCo, yCo);
            UISprite tBorder = _backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
            tBorder.spriteName = "CubeBlockBorder2-A";
            PlayBorderDowngradeEffect(tBorder.transform.position);
            return;
        }

        if (StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo, yCo))
        {
            StageManager.GetInstance().SetBackgroundFrameBorderBottom3(xCo, yCo);
            UISprite tBorder = _backgroundFrameBorderBottom[xCo, yCo].GetComponent(typeof(UISprite)) as UISprite;
            tBorder.spriteName = "CubeBlockBorder3-A";
            PlayBorderDowngradeEffect(tBorder.transform.position);
            return;
        }
    }




    #endregion
}
