/*
 * Picks board cells for random-target effects, counts special cubes, and destroys or converts
 * cubes at given cells for the GameEngine. Most pickers work the same way. They make up to 1000
 * uniform draws over the ten visible rows starting at _currentWindowStartRow and all colum
 * columns, checking _cubeData and a GameCube predicate. If every draw fails they scan allCubes and
 * take the first match, and return null only after that. The darts, crossbow and fire pickers
 * first try a uniform choice from a filtered candidate list. State is shared through _cubeData,
 * allCubes and backgroundBlockDestroyFlag, whose per-cell marks stop repeat work on a cell until
 * ResetBackgroundBlockFlags clears them.
 */
using System;
using System.Collections;

using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Stops play by setting _gamePlaying to false and dropping any pending fruit-move check.
    /// </summary>
    public void ShowLoseDialog()
    {
        _pendingCheckFruitsMoveFlag = false;
        _gamePlaying = false;
    }

    /// <summary>
    /// Runs the win sequence: sets both animation flags, plays sound effect 15, spawns
    /// victoryAnimPrefab under _powerPanel, then waits 3 seconds in total across the two yields
    /// before handing off to GameView.StageVictory and the reward manager. victoryAnimingFlag is
    /// not reset in this coroutine. It must be started with StartCoroutine, because calling it
    /// directly only builds the enumerator.
    /// </summary>
    IEnumerator ShowVictoryDialogCo()
    {
        _victoryDialogAniming = true;
        victoryAnimingFlag = true;

        // The offsets come from the panel's own local position and are negated below, so the
        // animation's placement follows _powerPanel. For example, a panel at (400, 500) gives
        // magicX 80 and magicY 140, which places the animation at local (-80, -60, -10).
        float magicX = _powerPanel.transform.localPosition.x - 320f;
        float magicY = _powerPanel.transform.localPosition.y - 360f;

        MusicManager.GetInstance().PlaySE(15, 100, 1);

        GameObject victoryAnim = Instantiate(victoryAnimPrefab) as GameObject;
        // Assigning transform.parent keeps the world position, so the localScale and localPosition
        // assignments that follow are what set the final placement relative to the panel.
        victoryAnim.transform.parent = _powerPanel.transform;
        victoryAnim.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        victoryAnim.transform.localPosition = new Vector3(-magicX, 80f - magicY, -10f);

        yield return new WaitForSeconds(0.2f);

        yield return new WaitForSeconds(2.8f);

        // This flag is cleared before StageVictory and FinishALevel run, so any check on
        // _victoryDialogAniming made during those calls already sees false.
        _victoryDialogAniming = false;

        GameView.GetInstance().StageVictory();
        UserRewardManager.GetInstance().FinishALevel();
    }

    /// <summary>
    /// Plain accessor over destroyCubeCurrentFrameFlag with no side effects on get or set.
    /// </summary>
    public bool DestroyCubeCurrentFrameFlag
    {
        get
        {
            return destroyCubeCurrentFrameFlag;
        }

        set
        {
            destroyCubeCurrentFrameFlag = value;
        }
    }

    /// <summary>
    /// Returns true if any cube in allCubes is a power cube. Null entries are skipped, and the loop
    /// does not stop at the first hit, so it always makes one full pass.
    /// </summary>
    private bool HavePowerFruits()
    {
        bool haveFlag = false;
        foreach (GameObject go in allCubes)
        {
            if (go == null)
            {
                continue;
            }

            GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsPowerCube())
            {
                haveFlag = true;
            }
        }

        return haveFlag;
    }

    /// <summary>
    /// Plain accessor over splashBulletNum, which HaveSplashBulletFlying reads.
    /// </summary>
    public int SplashBulletNum
    {
        get
        {
            return splashBulletNum;
        }

        set
        {
            splashBulletNum = value;
        }
    }

    /// <summary>
    /// Any positive count means a splash bullet is flying; zero or a negative count reads as none.
    /// </summary>
    private bool HaveSplashBulletFlying()
    {
        return (SplashBulletNum > 0);
    }

    /// <summary>
    /// Triggers every power cube under _gamePanel by walking that panel's direct children instead
    /// of allCubes. Children without a GameCube are skipped. _superBombTargetPowerType is reset to
    /// -1 before the walk, whether or not any power cube is found. Returns true if at least one
    /// cube was triggered.
    /// </summary>
    private bool InvokeAllPowerCubes()
    {
        bool foundFlag = false;

        _superBombTargetPowerType = -1;

        GameCube gameCube;
        {
            // The child count is read once, before the loop, so the walk covers the children that
            // were present when it started.
            int num = _gamePanel.transform.childCount;
            for (int i = 0; i < num; i++)
            {
                gameCube = _gamePanel.transform.GetChild(i).GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube == null)
                {
                    continue;
                }

                if (gameCube.IsPowerCube())
                {
                    foundFlag = true;
                    gameCube.DestroyMeBySuperPower(false);
                }
            }
        }

        return foundFlag;
    }

    /// <summary>
    /// True only while splash time is active (set by NotifySplashTimeStart) and HavePowerSplashing
    /// also reports true. Outside splash time the second check is not evaluated.
    /// </summary>
    public bool SplashingCubes
    {
        get
        {
            if (!_splashTime)
            {
                return false;
            }

            if (HavePowerSplashing())
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Looks for a trap bullet by exact object name, including the clone suffix Unity adds to
    /// instantiated prefabs. A plain name with no path matches only a direct child of _gamePanel.
    /// </summary>
    public bool TrapBulletFlying
    {
        get
        {
            if (_gamePanel.transform.FindChild("cubeTrappedBullet(Clone)") != null)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Raw splash-time flag. Unlike SplashingCubes, it does not also require power splashing.
    /// </summary>
    public bool Splashing
    {
        get
        {
            return _splashTime;
        }
    }

    /// <summary>
    /// Makes each power cube in one row of _cubeData send its power to a random fruit. The argument
    /// is flipped as 10 - r and used as an absolute row index, not offset by
    /// _currentWindowStartRow: r = 3 scans row 7 across all colum columns. Empty cells are skipped.
    /// </summary>
    public void CheckPowerFruitFlyAgain(int r)
    {
        r = 10 - r;
        GameCube gameCube;
        for (int i = 0; i < colum; i++)
        {
            if (_cubeData[r, i] == null)
            {
                continue;
            }

            gameCube = _cubeData[r, i].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsPowerCube())
            {
                gameCube.FruitPowerFlyToRandomFruit();
            }
        }
    }

    /// <summary>
    /// A splash at a cell fires both the row power and the column power through that cell, row
    /// first.
    /// </summary>
    public void NotifySplashAt(int xCo, int yCo)
    {
        InvokeRowPowerAt(xCo, yCo);
        InvokeColumPowerAt(xCo, yCo);
    }

    /// <summary>
    /// Picks a random ordinary target cube for the beans effect. Range with int arguments excludes
    /// its upper bound, so rows run from _currentWindowStartRow to _currentWindowStartRow + 9 and
    /// columns from 0 to colum - 1. A window starting at row 5 samples rows 5 to 14.
    /// </summary>
    public GameObject GetARandomFruitForBeans(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        // The out values must be assigned before any return; each draw overwrites them.
        xCo = yCo = 0;
        // Draws can miss even when a target exists. For example, with 90 cells in the window and a
        // single eligible cube, each draw hits with chance 1/90, and all 1000 draws miss with
        // chance about (89/90)^1000, roughly 0.00001. The scan below still finds that cube in that
        // case.
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
            
            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        // The scan returns the first eligible cube in allCubes order, not a random one, and it is
        // not limited to the visible window. Its coordinates come from GetCOX and GetCOY.
        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        } else
        {
            // On stage 3 with stage3PowerFlag set, a successful draw is replaced by the fixed cell
            // (1, 3), and the returned object is whatever _cubeData holds at that cell.
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
            {
                xCo = 1;
                yCo = 3;
            }

            return _cubeData[xCo, yCo];
        }

        // Reached only when every draw failed and no cube in allCubes passes the target test. xCo
        // and yCo then still hold the last random draw.
        return null;
    }

    /// <summary>
    /// Turns one randomly drawn ordinary cube in the window into an ice spreader through
    /// EnableMuskSpreadIce. There is no scan of allCubes after the draws, so it returns false after
    /// 1000 misses. On success it requests the pending switch check through
    /// NotifyPendingCheckIfCanSwitch.
    /// </summary>
    public bool ChangeARandomCubeToSpreadIce()
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        int xCo = 0;
        int yCo = 0;

        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            gameCube.EnableMuskSpreadIce();

            foundFlag = true;

            break;
        }

        if (foundFlag)
        {
            NotifyPendingCheckIfCanSwitch();
        }

        return foundFlag;
    }

    /// <summary>
    /// The darts picker first gathers every cube in allCubes that is an ordinary target, not
    /// DartsTargetted and not on a golden background, and picks one uniformly. Only if that list is
    /// empty does it fall back to window draws and a first-match scan. This method reads
    /// DartsTargetted but never sets it.
    /// </summary>
    public GameObject GetARandomFruitForDarts(out int xCo, out int yCo)
    {
        GameCube gameCube;

        ArrayList outerCandidates = new ArrayList();
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            if (gameCube.DartsTargetted)
            {
                continue;
            }

            if (StageManager.GetInstance().BackgroundGolden(gameCube.GetCOX(), gameCube.GetCOY()))
            {
                continue;
            }

            outerCandidates.Add(go);
        }

        if (outerCandidates.Count > 0)
        {
            // With 12 candidates, Range(0, 12) yields an index from 0 to 11, so each candidate has
            // a 1 in 12 chance.
            int idx = UnityEngine.Random.Range(0, outerCandidates.Count);
            GameObject retCube = outerCandidates[idx] as GameObject;
            gameCube = retCube.GetComponent(typeof(GameCube)) as GameCube;
            xCo = gameCube.GetCOX();
            yCo = gameCube.GetCOY();

            return retCube;
        }

        // The draws and scan below apply the same target and DartsTargetted checks as the
        // candidate pass, but not the golden-background test.
        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            if (gameCube.DartsTargetted)
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                if (gameCube.DartsTargetted)
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            // Same stage 3 override to cell (1, 3) as in the beans picker.
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
            {
                xCo = 1;
                yCo = 3;
            }

            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Same three-stage scheme as the darts picker, keyed on CrossBowTargetted instead of
    /// DartsTargetted, with the golden-background test applied only in the candidate pass.
    /// </summary>
    public GameObject GetARandomFruitForCrossBow(out int xCo, out int yCo)
    {
        GameCube gameCube;

        ArrayList outerCandidates = new ArrayList();
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            if (gameCube.CrossBowTargetted)
            {
                continue;
            }

            if (StageManager.GetInstance().BackgroundGolden(gameCube.GetCOX(), gameCube.GetCOY()))
            {
                continue;
            }

            outerCandidates.Add(go);
        }

        if (outerCandidates.Count > 0)
        {
            int idx = UnityEngine.Random.Range(0, outerCandidates.Count);
            GameObject retCube = outerCandidates[idx] as GameObject;
            gameCube = retCube.GetComponent(typeof(GameCube)) as GameCube;
            xCo = gameCube.GetCOX();
            yCo = gameCube.GetCOY();

            return retCube;
        }

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            if (gameCube.CrossBowTargetted)
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                if (gameCube.CrossBowTargetted)
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            // Same stage 3 override to cell (1, 3) as in the beans picker.
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
            {
                xCo = 1;
                yCo = 3;
            }

            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Same three-stage scheme keyed on FireTargetted. Of the three targeting marks, only
    /// FireTargetted is cleared for every cube by ResetBackgroundBlockFlags.
    /// </summary>
    public GameObject GetARandomFruitForFire(out int xCo, out int yCo)
    {
        GameCube gameCube;

        ArrayList outerCandidates = new ArrayList();
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            if (gameCube.FireTargetted)
            {
                continue;
            }

            if (StageManager.GetInstance().BackgroundGolden(gameCube.GetCOX(), gameCube.GetCOY()))
            {
                continue;
            }

            outerCandidates.Add(go);
        }

        if (outerCandidates.Count > 0)
        {
            int idx = UnityEngine.Random.Range(0, outerCandidates.Count);
            GameObject retCube = outerCandidates[idx] as GameObject;
            gameCube = retCube.GetComponent(typeof(GameCube)) as GameCube;
            xCo = gameCube.GetCOX();
            yCo = gameCube.GetCOY();

            return retCube;
        }

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            if (gameCube.FireTargetted)
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                if (gameCube.FireTargetted)
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            // Same stage 3 override to cell (1, 3) as in the beans picker.
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
            {
                xCo = 1;
                yCo = 3;
            }

            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Ball picker with the same draws, scan, ordinary-target test and stage 3 override as the
    /// beans picker.
    /// </summary>
    public GameObject GetARandomFruitForBall(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
            {
                xCo = 1;
                yCo = 3;
            }

            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Eggy picker, like the ball picker but with no stage 3 fixed-cell override, so a successful
    /// draw is returned as drawn.
    /// </summary>
    public GameObject GetARandomFruitForEggy(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Returns an entry from _backgroundBlockObjs, not the cube itself, at a cell whose background
    /// is neither BackgroundMudAll nor BackgroundWallSingle and whose cube passes
    /// IsNonMudTargetCube.
    /// </summary>
    public GameObject GetARandomBlockForMud(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            // Background checks come first, so fully mudded or walled cells are rejected before
            // _cubeData is read.
            if (StageManager.GetInstance().BackgroundMudAll(xCo, yCo) || StageManager.GetInstance().BackgroundWallSingle(xCo, yCo))
            {
                continue;
            }

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonMudTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonMudTargetCube())
                {
                    continue;
                }

                // Coordinates are set before the background test here. If every cube is rejected,
                // the null result comes with xCo and yCo from the last cube that reached this
                // test, not from the last draw.
                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                if (StageManager.GetInstance().BackgroundMudAll(xCo, yCo) || StageManager.GetInstance().BackgroundWallSingle(xCo, yCo))
                {
                    continue;
                }

                return _backgroundBlockObjs[xCo, yCo];
            }
        }
        else
        {
            return _backgroundBlockObjs[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Honey picker with the same draws, scan, target test and stage 3 override as the beans
    /// picker.
    /// </summary>
    public GameObject GetARandomFruitForHoney(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
            {
                xCo = 1;
                yCo = 3;
            }

            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Boss picker, like the beans picker but testing IsNonBossTargetCube instead of the
    /// ordinary-target test.
    /// </summary>
    public GameObject GetARandomFruitForBoss(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonBossTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonBossTargetCube())
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
            {
                xCo = 1;
                yCo = 3;
            }

            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Pumpkin picker with the same draws, scan, target test and stage 3 override as the beans
    /// picker.
    /// </summary>
    public GameObject GetARandomFruitForPumpkin(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
            {
                xCo = 1;
                yCo = 3;
            }

            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Pig picker testing IsNonPigTargetCube, with no stage 3 override.
    /// </summary>
    public GameObject GetARandomFruitForPig(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonPigTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonPigTargetCube())
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Uses the inverted test: it accepts only cubes for which IsNonNormalTargetCube is true, which
    /// are exactly the cubes the ordinary pickers reject. The chosen cube's GameCube is also
    /// returned through targetCube.
    /// </summary>
    public GameObject GetARandomJewelForWhite(out int xCo, out int yCo, out GameCube targetCube)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        // targetCube starts as null and stays null whenever the method returns null.
        targetCube = null;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (!gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            foundFlag = true;
            targetCube = gameCube;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (!gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                targetCube = gameCube;
                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Each counting method makes one pass over allCubes and adds one for each matching cube, so an
    /// empty allCubes gives 0.
    /// </summary>
    public int GetCurrentChainedNum()
    {
        GameCube gameCube;
        int retVal = 0;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsChained())
            {
                retVal += 1;
            }
        }

        return retVal;
    }

    public int GetCurrentMushroomNum()
    {
        GameCube gameCube;
        int retVal = 0;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsMushroomCube())
            {
                retVal += 1;
            }
        }

        return retVal;
    }

    public int GetCurrentEnemyNum()
    {
        GameCube gameCube;
        int retVal = 0;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsEnemyCube())
            {
                retVal += 1;
            }
        }

        return retVal;
    }

    public int GetCurrentFlowerNum()
    {
        GameCube gameCube;
        int retVal = 0;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsFlowerCube())
            {
                retVal += 1;
            }
        }

        return retVal;
    }

    public int GetCurrentIceHeartNum()
    {
        GameCube gameCube;
        int retVal = 0;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsIceHeartCube())
            {
                retVal += 1;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Only black holes with a BlackHoleSize above 0 are counted.
    /// </summary>
    public int GetCurrentHoleNum()
    {
        GameCube gameCube;
        int retVal = 0;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsBlackHole() && gameCube.BlackHoleSize > 0)
            {
                retVal += 1;
            }
        }

        return retVal;
    }

    public int GetCurrentChainLockNum()
    {
        GameCube gameCube;
        int retVal = 0;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.IsChainLock())
            {
                retVal += 1;
            }
        }

        return retVal;
    }

    /// <summary>
    /// General picker with the same draws, scan and ordinary-target test as the eggy picker, and no
    /// stage 3 override.
    /// </summary>
    public GameObject GetARandomFruit(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Power picker, identical in behaviour to GetARandomFruit, with no stage 3 override.
    /// </summary>
    public GameObject GetARandomFruitForPower(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool foundFlag = false;

        int tryTime = 0;

        xCo = yCo = 0;
        while (tryTime < 1000)
        {
            tryTime++;

            xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }

            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
            {
                continue;
            }

            foundFlag = true;

            break;
        }

        if (!foundFlag)
        {
            foreach (GameObject go in allCubes)
            {
                gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                {
                    continue;
                }

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();

                return go;
            }
        }
        else
        {
            return _cubeData[xCo, yCo];
        }

        return null;
    }

    /// <summary>
    /// Starts splash time: the step index returns to 0 and the step limit is taken from
    /// StageManager's StageMoves. From here both Splashing and the first check in SplashingCubes
    /// read true.
    /// </summary>
    public void NotifySplashTimeStart()
    {
        _splashTime = true;
        _splashTimeIndex = 0;
        _splashMaxStep = StageManager.GetInstance().StageMoves;
    }

    /// <summary>
    /// Clears the three per-cell flag grids for every row and column of the whole board, not only
    /// the window. It then sets PowerFruitsLiveOneStepFlag and clears HaveDestroyedByPower,
    /// HaveDestroyed and FireTargetted on every cube in allCubes. Until this runs, a cell marked by
    /// the LastPox methods ignores further calls.
    /// </summary>
    public void ResetBackgroundBlockFlags()
    {
        for (int r = 0; r < row; r++)
        {
            for (int c = 0; c < colum; c++)
            {
                backgroundBlockDestroyFlag[r, c] = false;
                _backgroundFrameBorderRightDestroyFlag[r, c] = false;
                _backgroundFrameBorderBottomDestroyFlag[r, c] = false;
            }
        }

        GameCube gameCube;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            gameCube.PowerFruitsLiveOneStepFlag = true;
        }

        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            gameCube.HaveDestroyedByPower = false;
            gameCube.HaveDestroyed = false;
            gameCube.FireTargetted = false;
        }
    }

    /// <summary>
    /// Destroys the first cube in allCubes whose previous position (GetPrevX, GetPrevY) is the
    /// given cell. Nothing happens if the cell is outside the ten visible rows or outside columns 0
    /// to colum - 1, if it is a BackgroundBlockWall cell, or if its backgroundBlockDestroyFlag is
    /// already set.
    /// </summary>
    public void DestroyCubeByBooster(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        bool logFlag = false;

        if (xCo == 3)
        {
            if (yCo == 1 || yCo == 5)
            {
                logFlag = false;
            }
        }

        if (logFlag)
        {
            Debug.Log("DestroyCubeByPower  enter   [" + xCo + "," + yCo + "]");
        }

        GameCube gameCube;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

            // The wall test depends only on the target cell, so on a wall cell every cube is
            // skipped.
            if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo))
            {
                continue;
            }

            if (gameCube.GetPrevX() == xCo && gameCube.GetPrevY() == yCo)
            {
                if (!backgroundBlockDestroyFlag[xCo, yCo])
                {
                    if (logFlag)
                    {
                        Debug.Log("Destory cube [" + xCo + "," + yCo + "]");
                    }

                    // A power cube fires its row and column power at its current coordinates, not
                    // its previous cell, before it is destroyed.
                    if (gameCube.IsPowerCube())
                    {
                        NotifySplashAt(gameCube.GetCOX(), gameCube.GetCOY());
                    }

                    gameCube.DestroyMeByPower(false);

                    // Records the destroy time from the local wall clock.
                    destroyingTime = DateTime.Now;

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fires one ice line power chosen uniformly from four: the column at yCo or yCo + 1, or the
    /// row at xCo or xCo + 1. Range(1, 5) with int arguments yields 1 to 4. A roll of 4 at (6, 2)
    /// fires the row power at (7, 2). Neighbour indices are passed on without bounds checks.
    /// </summary>
    public void InvokeBearAttack(int xCo, int yCo)
    {
        switch (UnityEngine.Random.Range(1, 5))
        {
            case 1:
                InvokeIceColumPowerAt(xCo, yCo);
                break;
            case 2:
                InvokeIceColumPowerAt(xCo, yCo + 1);
                break;
            case 3:
                InvokeIceRowPowerAt(xCo, yCo);
                break;
            case 4:
                InvokeIceRowPowerAt(xCo + 1, yCo);
                break;
            default:
                InvokeIceRowPowerAt(xCo + 1, yCo);
                break;
        }
    }

    /// <summary>
    /// Calls ChangeToMushroom on the first cube in allCubes whose last position (GetLastX,
    /// GetLastY) is the given cell. It then marks that cell in backgroundBlockDestroyFlag, which
    /// makes later calls here, in DestroyCubeWithLastPox and in DestroyCubeByBooster do nothing for
    /// that cell until the flags are reset. It uses the same window and column bounds as
    /// DestroyCubeByBooster.
    /// </summary>
    public void ChangeCubeToIceWithLastPox(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        if (backgroundBlockDestroyFlag[xCo, yCo])
        {
            return;
        }

        GameCube gameCube;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.GetLastX() == xCo && gameCube.GetLastY() == yCo)
            {
                gameCube.ChangeToMushroom();
                backgroundBlockDestroyFlag[xCo, yCo] = true;
                return;
            }
        }
    }

    /// <summary>
    /// Matches on last position like ChangeCubeToIceWithLastPox, but shows the star particle and
    /// then destroys the cube through DestroyMeByPower. Unlike DestroyCubeByBooster, it sets the
    /// cell flag itself and does not fire a power cube's row and column splash.
    /// </summary>
    public void DestroyCubeWithLastPox(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        if (backgroundBlockDestroyFlag[xCo, yCo])
        {
            return;
        }

        GameCube gameCube;
        foreach (GameObject go in allCubes)
        {
            gameCube = go.GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.GetLastX() == xCo && gameCube.GetLastY() == yCo)
            {
                gameCube.ShowDestroyStarParticle();
                gameCube.DestroyMeByPower(false);
                backgroundBlockDestroyFlag[xCo, yCo] = true;
                return;
            }
        }
    }
}
