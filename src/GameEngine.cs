/*
 * Sets up the board engine as a Unity component: fixed stage layout grids, tuning fields, and
 * queries that report whether any cube is still in its destroying state. Most of those queries
 * scan the cubesTypeReflection and cubesScriptReflection grids from _currentWindowStartRow down to
 * row. Start resets the pending win/lose state, finds the game panels under the "Anchor" child and
 * sets the frame-rate target. OnApplicationPause opens the pause window only while timed play is
 * running and no game clear, pending result or existing pause applies.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// i am a boss
/// i create ciks, cubes and jewels
/// </summary>
public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Public, so a value set on the component in the Unity inspector replaces this default of 100.
    /// </summary>
    public int timeLimit = 100;

    public int scoreFactorMagic = 40;

    public bool SJQMode = true;

    /// <summary>
    /// is new game or not
    /// </summary>
    private bool _newGameFlag = true;

    /// <summary>
    /// score base count
    /// </summary>
    private int _stageBomb1CounterBase = 10;

    /// <summary>
    /// score base count
    /// </summary>
    private int _stageBomb2CounterBase = 10;

    /// <summary>
    /// score base count
    /// </summary>
    private int _stageBomb3CounterBase = 10;

    /// <summary>
    /// score base count
    /// </summary>
    private int _stageBomb5CounterBase = 10;

    /// <summary>
    /// it is sure to use reflection
    /// </summary>
    private bool _userCubesReflection = true;

    /// <summary>
    /// seconds will be added with this frame
    /// </summary>
    private int _timeBonusStep = 1;

    /// <summary>
    /// * 0.1 is frame gap
    /// </summary>
    private int _timeBonusFrameGap = 2;

    /// <summary>
    /// give battery power 1,2,3,4,5
    /// give fruit power 6,7
    /// </summary>
    private int magicFactor = 1;

    private int scoreFactor = 1;
    private float updateInterval = 1f;

    /// <summary>
    /// Ten rows of nine columns, the same size as acturalRow and acturalColum below; the other
    /// stage grids are nine rows of eight.
    /// </summary>
    private int[,] stage1 = new int[10, 9] {
        {1, 1, 1, 1, 1, 1, 1, 1, 1},
        {1, 2, 1, 3, 1, 1, 2, 4, 2},
        {1, 1, 3, 1, 3, 2, 4, 3, 3},
        {3, 4, 2, 3, 2, 4, 4, 2, 1},
        {1, 4, 3, 2, 4, 4, 3, 4, 1},
        {3, 1, 2, 1, 2, 3, 1, 3, 2},
        {4, 1, 3, 4, 3, 3, 4, 2, 3},
        {1, 2, 1, 2, 1, 4, 1, 1, 3},
        {1, 1, 1, 1, 1, 1, 1, 1, 4},
        {1, 1, 1, 1, 1, 1, 1, 1, 4}
    };

    private int[,] stage2 = new int[9, 8] {
        {1, 1, 1, 1, 1, 1, 1, 1},
        {1, 2, 1, 3, 1, 1, 2, 4},
        {1, 1, 2, 1, 2, 2, 4, 3},
        {3, 4, 3, 2, 3, 4, 4, 2},
        {1, 4, 3, 2, 4, 4, 3, 4},
        {3, 1, 2, 1, 2, 3, 1, 3},
        {4, 1, 3, 4, 3, 3, 4, 2},
        {1, 2, 1, 2, 1, 4, 1, 1},
        {1, 1, 1, 1, 1, 1, 1, 1},
    };

    private int[,] stage11 = new int[9, 8] {
        {4, 3, 4, 4, 2, 4, 1, 4},
        {2, 1, 2, 1, 3, 1, 1, 2},
        {2, 1, 3, 2, 3, 3, 4, 3},
        {1, 3, 2, 4, 2, 2, 3, 1},
        {3, 4, 2, 4, 2, 3, 3, 1},
        {4, 3, 3, 1, 4, 4, 1, 4},
        {1, 4, 2, 2, 1, 3, 3, 2},
        {2, 1, 1, 2, 4, 2, 1, 2},
        {4, 3, 3, 4, 2, 4, 1, 4},
    };

    private int[,] stage21 = new int[9, 8] {
        {1, 1, 2, 4, 1, 1, 2, 1},
        {2, 1, 4, 2, 4, 1, 1, 2},
        {2, 3, 3, 2, 3, 3, 4, 3},
        {3, 1, 2, 1, 2, 4, 3, 3},
        {3, 4, 1, 2, 4, 4, 3, 2},
        {4, 3, 4, 4, 2, 3, 1, 2},
        {1, 1, 2, 4, 1, 1, 2, 1},
        {2, 3, 4, 2, 4, 2, 1, 4},
        {1, 1, 2, 4, 1, 1, 2, 1},
    };

    private int[,] stage61 = new int[9, 8] {
        {1, 1, 1, 4, 1, 1, 1, 1},
        {2, 1, 2, 2, 1, 2, 1, 2},
        {2, 3, 2, 4, 2, 2, 1, 4},
        {4, 1, 1, 3, 4, 3, 2, 3},
        {3, 4, 1, 2, 3, 4, 2, 4},
        {4, 2, 4, 3, 2, 2, 1, 3},
        {2, 4, 2, 4, 1, 4, 3, 2},
        {1, 1, 1, 2, 3, 2, 1, 1},
        {1, 1, 1, 4, 1, 1, 1, 1},
    };

    private int[,] stage71 = new int[9, 8] {
        {1, 3, 1, 4, 1, 1, 4, 1},
        {2, 1, 2, 2, 4, 2, 1, 3},
        {4, 1, 3, 1, 2, 4, 2, 1},
        {4, 4, 3, 2, 1, 1, 2, 2},
        {2, 1, 2, 1, 2, 4, 4, 1},
        {4, 2, 4, 4, 1, 2, 1, 1},
        {2, 3, 2, 4, 1, 4, 1, 3},
        {1, 4, 1, 2, 3, 1, 2, 1},
        {1, 3, 3, 4, 1, 3, 1, 1}
    };

    private int[,] stage101 = new int[9, 8] {
        {1, 3, 1, 4, 1, 1, 4, 1},
        {2, 1, 2, 2, 4, 2, 1, 3},
        {4, 1, 3, 1, 2, 4, 2, 1},
        {4, 4, 3, 2, 1, 1, 2, 2},
        {2, 1, 2, 1, 2, 4, 4, 1},
        {4, 2, 4, 4, 1, 2, 1, 1},
        {2, 3, 2, 4, 1, 4, 1, 3},
        {1, 4, 1, 2, 3, 1, 2, 1},
        {1, 3, 3, 4, 1, 3, 1, 1}
    };

    private int[,] stage81 = new int[9, 8] {
        {1, 3, 1, 4, 1, 1, 4, 1},
        {2, 1, 2, 2, 4, 2, 1, 3},
        {4, 1, 3, 1, 2, 1, 2, 1},
        {4, 4, 3, 2, 1, 2, 5, 2},
        {2, 1, 2, 1, 2, 4, 4, 1},
        {4, 2, 4, 4, 1, 2, 1, 1},
        {2, 3, 2, 4, 1, 4, 1, 3},
        {1, 4, 1, 2, 3, 1, 2, 1},
        {1, 3, 3, 4, 1, 3, 1, 1}
    };

    private int[,] stage151 = new int[9, 8] {
        {1, 3, 1, 4, 1, 1, 4, 1},
        {2, 1, 4, 2, 4, 2, 1, 3},
        {1, 1, 2, 1, 2, 4, 2, 1},
        {4, 4, 3, 2, 1, 1, 2, 2},
        {1, 2, 1, 1, 4, 3, 4, 1},
        {2, 3, 2, 2, 1, 2, 1, 1},
        {3, 1, 3, 3, 1, 4, 1, 3},
        {1, 4, 1, 2, 3, 1, 2, 1},
        {2, 3, 3, 4, 1, 3, 1, 1}
    };

    private int[,] stage201 = new int[9, 8] {
        {1, 3, 1, 4, 1, 1, 4, 1},
        {2, 1, 2, 2, 5, 2, 1, 3},
        {1, 1, 4, 1, 4, 4, 2, 1},
        {4, 5, 4, 2, 4, 4, 2, 2},
        {1, 2, 1, 5, 3, 2, 5, 1},
        {2, 3, 4, 2, 4, 4, 1, 1},
        {3, 1, 3, 3, 1, 4, 1, 3},
        {1, 4, 1, 2, 3, 1, 2, 1},
        {2, 3, 3, 4, 1, 3, 1, 1}
    };

    private int[,] stage251 = new int[9, 8] {
        {1, 3, 1, 4, 1, 1, 4, 1},
        {2, 1, 2, 2, 5, 2, 1, 3},
        {1, 1, 4, 1, 4, 4, 2, 1},
        {4, 5, 4, 2, 4, 4, 2, 2},
        {1, 2, 1, 5, 3, 2, 5, 1},
        {2, 3, 4, 2, 4, 4, 1, 1},
        {3, 1, 3, 3, 1, 4, 1, 3},
        {1, 4, 1, 2, 3, 1, 2, 1},
        {2, 3, 3, 4, 1, 3, 1, 1}
    };

    private int[,] stage204 = new int[9, 8] {
        {1, 3, 1, 4, 1, 1, 4, 1},
        {2, 1, 2, 2, 5, 2, 1, 3},
        {1, 1, 4, 1, 4, 4, 2, 1},
        {4, 5, 4, 2, 4, 4, 2, 2},
        {1, 2, 1, 5, 3, 2, 5, 1},
        {2, 3, 4, 2, 4, 4, 1, 1},
        {3, 1, 3, 3, 2, 4, 1, 3},
        {1, 4, 1, 2, 3, 1, 2, 1},
        {2, 3, 3, 4, 1, 3, 1, 1}
    };

    private int JEWELS_NUM_POWER_1 = 6;
    private int JEWELS_NUM_POWER_2 = 9;
    private int JEWELS_NUM_POWER_3 = 12;
    private int JEWELS_NUM_POWER_4 = 15;

    private int acturalColum = 9;
    private int acturalRow = 10;

    private int lastCubeType = -1;
    private int lastCubeType1 = -1;

    private int shakeAmt = 3;

    // background cube border
    public bool displayTileBgBorder = true;
    public int tileBgType = 1;

    private Color tileBorderColor = new Color(1.0f, 1.0f, 1.0f, 0.99f);

    /// <summary>
    /// level up, decrease enter saturn frame delay
    /// </summary>
    private float speedFactor = 1.0f;

    private int _superPowerBlockPosX = 1;
    private int _superPowerBlockPosy = 1;

    private int chuiX = -1;
    private int chuiY = -1;

    public int StarNum { get => starNum; set => starNum = value; }
    public UIPanel GamePanel { get => _gamePanel; }

    public int FrameIndex
    {
        // Integer division drops the remainder, so a frameIndex of 37 reads as 3 and 40 reads as
        // 4.
        get { return frameIndex / 10; }
    }

    /// <summary>
    /// Rows above _currentWindowStartRow are not checked, and only cells with a positive type have
    /// their script read. The scan stops at the first destroying cube, so the cost depends on where
    /// that cube sits.
    /// </summary>
    public bool HaveDestroyingCubes()
    {
        for (int r = _currentWindowStartRow; r < row; r++)
        {
            for (int c = 0; c < colum; c++)
            {
                if (cubesTypeReflection[r, c] > 0 && cubesScriptReflection[r, c].IsDestroying())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a short diagnostic string for cell [x, y], where x is the first (row) index. No cube
    /// data gives "F"; data of type 3 with no script gives "T3F"; data of type 3 with a script that
    /// is not destroying gives "T3TF".
    /// </summary>
    public string CubeReflectionTest(int x, int y)
    {
        if (cubesScriptReflection[x, y] == null)
        {
            return _cubeData[x, y] == null ? "F" : "T" + cubesTypeReflection[x, y] + "F";
        }
        return _cubeData[x, y] == null ? "F" : "T" + cubesTypeReflection[x, y] + "T" + (cubesScriptReflection[x, y].IsDestroying() ? "T" : "F");
    }

    /// <summary>
    /// Does the same scan as HaveDestroyingCubes, but logs the coordinates of the first destroying
    /// cell before it returns true.
    /// </summary>
    public bool TestHaveDestroyingCubes()
    {
        for (int r = _currentWindowStartRow; r < row; r++)
        {
            for (int c = 0; c < colum; c++)
            {
                if (cubesTypeReflection[r, c] > 0 && cubesScriptReflection[r, c].IsDestroying())
                {
                    Debug.Log("TestHaveDestroyingCubes  [" + r + "," + c + "] is destroying");
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reads only destroyingCubesFlag, while DestroyingCubes below also returns true during a super
    /// power.
    /// </summary>
    public bool DestroyingCubesEx
    {
        get
        {
            if (destroyingCubesFlag)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Runs as a coroutine, so it has to be started with StartCoroutine. WaitForSeconds uses scaled
    /// time, so the flag stays set while Time.timeScale is zero.
    /// </summary>
    private IEnumerator DestroyingCubesStopCo()
    {
        yield return new WaitForSeconds(SHAKE_BACK_FACTOR);
        destroyingCubesFlag = false;
    }

    /// <summary>
    /// True while cubes are being destroyed or while _superPowerFlag is set.
    /// </summary>
    public bool DestroyingCubes
    {
        get
        {
            if (destroyingCubesFlag)
            {
                return true;
            }
            if (_superPowerFlag)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Checks each object in allCubes through its GameCube component, ignoring the row window that
    /// the grid scans use.
    /// </summary>
    private bool HaveDestroyingCube()
    {
        GameCube cubeScript;
        foreach (GameObject cubeObj in allCubes)
        {
            cubeScript = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript.IsDestroying())
            {
                return true;
            }
        }
        return false;
    }

    public bool BombPressed
    {
        get { return bombPressed; }
        set { bombPressed = value; }
    }

    /// <summary>
    /// Unity calls this once, before the first Update of this component.
    /// </summary>
    void Start()
    {
        // The one-second update interval is loaded into the countdown, and the frame rate starts
        // at 60 until it is measured.
        timeleft = updateInterval;
        currentFrameRate = 60;

        // The static instance is set first, before the purchase records are read and the panels
        // are looked up.
        _instance = this;
        ReadPurchaseRecords();
        // The dragged-fruit count label and its background start fully transparent.
        _fruitsNumDraggedLabel.alpha = 0;
        _fruitNumDraggedBgSprite.alpha = 0;

        _pendingGameLose = false;
        _pendingGameVictory = false;
        _pendingFrameCount = 0;

        // FindChild returns null when there is no child with that name, so a missing "Anchor"
        // child makes the .gameObject access throw.
        GameObject globalGameObj = transform.FindChild("Anchor").gameObject;

        _gamePanel = globalGameObj.transform.FindChild("GamePanel").GetComponent(typeof(UIPanel)) as UIPanel;
        _backgroundPanel = globalGameObj.transform.FindChild("BackgroundPanel").GetComponent(typeof(UIPanel)) as UIPanel;

        _backgroundPanel = globalGameObj.transform.FindChild("GamePanel").GetComponent(typeof(UIPanel)) as UIPanel;

        // Caps the number of cube types at 7; lower values are left as they are.
        if (_cubeTypeCount > 7)
        {
            _cubeTypeCount = 7;
        }

        ToState(0);

        lastUpdateTime = DateTime.Now;

        // Unity ignores targetFrameRate while vSyncCount is above zero; otherwise 600 leaves the
        // frame rate nearly uncapped.
        Application.targetFrameRate = 600;

        // The tile background panel is hidden only when _background1Panel is assigned, and in that
        // case it is expected to be assigned too.
        if (_background1Panel != null)
        {
            _background1Panel.gameObject.SetActive(false);
            _backgroundTilePanel.gameObject.SetActive(false);
        }
        lineStack = new Stack();
        // The integer overload of Random.Range excludes its maximum, so this picks 0 or 1.
        _cubePower1Direction = UnityEngine.Random.Range(0, 2);
    }

    private void CheckInterstitial()
    {
        // With the counter starting at 0, the first 20 calls return early and the 21st call clears
        // the pending flag. The counter is not reset here, so every later call clears the flag as
        // well.
        _pendingDisplayInterstitialIndex++;
        if (_pendingDisplayInterstitialIndex <= 20)
        {
            return;
        }
        _pendingDisplayInterstitial = false;
    }

    /// <summary>
    /// if true, shake must carry out after interstitial banner is removed
    /// </summary>
    public bool PausedByInterstitial
    {
        get { return _pausedByInterstitial; }
    }

    /// <summary>
    /// On apllication pause.
    /// </summary>
    /// <param name='pause'>
    /// Pause.
    /// </param>
    void OnApplicationPause(bool pause)
    {
        // Unity passes true when the application goes to the background; resuming (false) does
        // nothing here.
        if (pause)
        {
            // Each early return below leaves the game as it is, so the pause window opens only
            // during timed play with no clear, no pending result and no existing pause.
            if (!GameEngine.GetInstance().GameTimePlaying())
            {
                return;
            }

            if (_gameClear)
            {
                return;
            }

            if (_pendingGameLose || _pendingGameVictory || _gamePendingV)
            {
                return;
            }

            if (IsGamePause())
            {
                return;
            }

            MessageWindow.GetInstance().ShowPauseWindow();
        }
    }

    public void GameClear()
    {
        // Resets the clear sequence index and sets the clear flag; while that flag is set,
        // OnApplicationPause no longer opens the pause window.
        _gameClearIndex = 0;
        _gameClear = true;
    }

    public bool IsCubeCanReinit(GameCube cubeScript)
    {
        // The result is the inverse of the cube's own IsNonCanReinitCube check.
        if (cubeScript.IsNonCanReinitCube())
        {
            return false;
        }
        return true;
    }

    public int CurrentFrameRate
    {
        // Holds 60 after Start until another value is stored.
        get { return currentFrameRate; }
    }

    public int PowerTipsFrameIndex
    {
        get { return _powerTipsFrameIndex; }
    }
}
