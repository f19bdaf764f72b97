/*
 * The engine's fields and constants: board grids and counters, the per-frame flags of the play
 * loop, the scene-filled panels and labels, and the prefabs it clones (filled as a scene would).
 */
using UnityEngine;
using System;
using System.Collections;

public partial class GameEngine : MonoBehaviour
{
	// Volume, loop breaker (any value >= row), first stage tier and power-tips cycle of 0..100 frames.
	const int VIEW_WINDOW_MOVE_INIT_SPEED = 100;
	// Frames of the clear animation (two per cube), the collectibles' depth and the second stage tier.
	const int GAME_CLEAR_FRAME_COUNTS = 200;
	/// <summary>
	/// Upper bound of the bomb rolls in GenerateRandomType: Random.Range(1, 30) yields 1 to 29, so
	/// each enabled stage bomb flag has a 1 in 29 chance of rolling the winning 2.
	/// </summary>
	const int GAME_REINIT_FRAME_COUNT = 30;
	const int GAME_STATE_INIT = 0;
	// Tile size of the 8 x 9 layout.
	const int MAX_DRAG_OFF = 80;
	// Quiet frames before the no-move check; also enemy 2's type (enemy 1 is 24, enemy 3 is 26).
	const int PENDING_CHECK_FRAME_GAP = 25;
	// Stage mode whose trapped fruits stay put: rescue from mud.
	const int BLOCKS_POWER_BOMB3 = StageManager.STAGE_MODE_RESCUE_FROM_MUD;
	/// <summary>
	/// Also the poll interval of WaitForCheckNewReinit, which checks every 0.2 seconds whether
	/// reshuffled cubes are still flying.
	/// </summary>
	const float FRAME_ARROW_ALPHA_MIN = 0.2f;
	const float FRAME_ARROW_ALPHA_STEP = 0.02f;
	const float SHAKE_BACK_FACTOR = 0.3f;
	const float SPEED_FACTOR_ACC = 0.1f;
	const float SPEED_MAX = 2.0f;
	const string PURCHASE_TOTAL_AMT_RECORD = "PurchaseTotalAmtRecord";
	const string PURCHASE_TOTAL_TIMES_RECORD = "PurchaseTotalTimesRecord";

	/// <summary>
	/// Set in Awake, so the most recent GameEngine to wake becomes the one that
	/// GameEngine.GetInstance callers reach.
	/// </summary>
	static GameEngine _instance;

	// Board size and tile size; StageManager writes row and colum on each stage load.
	public int row = 10;
	/// <summary>
	/// Second index of every board grid and the bound of every column scan.
	/// </summary>
	public int colum = 9;
	/// <summary>
	/// GameStart overwrites both tile sizes with 72 or MAX_DRAG_OFF; panel offsets, birth places
	/// and the "not yet on board" test in SuperPowerPieceFlyFromTo1 all scale with them.
	/// </summary>
	public int tileWidth = 72;
	public int tileHeight = 72;
	/// <summary>
	/// GameStart sets both sprite sizes to 70 for the 9 x 10 layout or 74 for the 8 x 9 layout;
	/// GetCubeSpriteWidth and GetCubeSpriteHeight expose them.
	/// </summary>
	int cubeSpriteWidth = 70;
	int cubeSpriteHeight = 70;
	/// <summary>
	/// Copied from the stage in GameStart; random types are drawn from 1 to this value inclusive,
	/// so a count of 5 gives types 1 to 5.
	/// </summary>
	public int _cubeTypeCount;
	float _cubeMoveSpeed = 600f;

	// Board grids, indexed [row, column].
	int[,] _data;
	/// <summary>
	/// A null cell means empty: GetCubeTypeEx returns -1 and CheckDisappear returns false for it.
	/// </summary>
	GameObject[,] _cubeData;
	int[,] cubesTypeReflection;
	GameCube[,] cubesScriptReflection;
	/// <summary>
	/// InitCubeData replaces this list; GetCubeTypeEx1 scans it linearly, so it must hold the cubes
	/// already placed before the next one is typed.
	/// </summary>
	ArrayList allCubes = new ArrayList();
	ArrayList fallingCubes;
	/// <summary>
	/// Created fresh by InitCubeData at each GameStart.
	/// </summary>
	Queue birthQueue;
	int birthQueueIndex;
	Stack lineStack;
	/// <summary>
	/// First row of the ten-row window: CheckDisappearAll, CheckDisappear and the SuperPower
	/// helpers act only on rows from this value to this value + 9, for example 0 to 9 when it is 0.
	/// </summary>
	int _currentWindowStartRow;

	// Background pieces.
	GameObject[,] _backgroundBlock;
	UISprite[,] _backgroundShadowBlock;
	GameObject[,] _backgroundBlockObjs;
	UISprite[,] _backgroundTileBlockSprite;
	GameObject[,] _backgroundFrameArrow;
	GameObject[,] _backgroundFrameBorderRight;
	GameObject[,] _backgroundFrameBorderBottom;
	GameObject[,] _backgroundFrameColor;
	GameObject[,] _backgroundFrameVolutionIn;
	GameObject[,] _backgroundFrameVolutionOut;
	GameObject[,] _backgroundFrameSand;
	bool[,] backgroundBlockDestroyFlag;
	bool[,] _backgroundFrameBorderBottomDestroyFlag;
	bool[,] _backgroundFrameBorderRightDestroyFlag;
	bool[] shadowRowFlag;
	bool[] shadowColumFlag;
	GameObject _cubeBackground;

	// Panels: GamePanel and BackgroundPanel are looked up in Start, the others come from the scene.
	UIPanel _gamePanel;
	/// <summary>
	/// GameStart gives this panel, the game panel and the tile panel the same offset so their
	/// contents line up.
	/// </summary>
	UIPanel _backgroundPanel;
	/// <summary>
	/// Positioned with the other panels but at z -10.
	/// </summary>
	public UIPanel _powerPanel;
	public UIPanel _backgroundTilePanel;
	public UIPanel _background1Panel;
	public UILabel _fruitsNumDraggedLabel;
	public UISprite _fruitNumDraggedBgSprite;
	public GameObject bombButton;
	public GameObject brushButton;
	public bool PowerTipsFlashWhiteFlag;
	public bool testCube;

	// Game state and end-of-level phases.
	int _gameState;
	/// <summary>
	/// GameStart keeps _gameStartTime when this is already true, so a restart mid-game does not
	/// reset the start time.
	/// </summary>
	bool _gamePlaying;
	bool _gamePause;
	bool _gamePendingV;
	bool _gameClear;
	int _gameClearIndex;
	bool _pendingGameLose;
	bool _pendingGameVictory;
	int _pendingFrameCount;
	bool _loseAnimingFlag;
	bool victoryAnimingFlag;
	bool _victoryDialogAniming;
	bool _timeBonus;
	int _timeBonusValue;
	int _timeFrameIndex;
	bool timeMode;
	DateTime _gameStartTime;
	DateTime backupPauseTime;
	DateTime lastMatchTime;
	DateTime lastUpdateTime;
	DateTime destroyingTime;
	/// <summary>
	/// Cleared by GameStart before the board is rebuilt.
	/// </summary>
	bool gameInitFinished;
	int _gameInitFrameIndex;
	/// <summary>
	/// Fill cursor; InitCubeData resets both coordinates to cell (0, 0).
	/// </summary>
	int _gameInitIndexX;
	int _gameInitIndexY;
	/// <summary>
	/// Armed by GameReinitEx, which also rewinds the frame counter and puts the sweep start at row
	/// - 1, column 0.
	/// </summary>
	bool _gameReinitFlaging;
	int _gameReinitFrameIndex;
	int _gameReinitX;
	int _gameReinitY;
	/// <summary>
	/// Set by GameReinitNew and cleared by WaitForCheckNewReinit before it judges the board;
	/// IsGameReiniting reports true while this or the frame-based flag is set.
	/// </summary>
	bool _gameNewReinitFlaging;
	int _gameNewReinitFrameIndex;
	/// <summary>
	/// Once above 9, GameReinitNew ends the round through GameDestroy; WaitForCheckNewReinit resets
	/// it to 0 when a reshuffled board is accepted.
	/// </summary>
	int reinitTryTimes;
	/// <summary>
	/// Cleared by GameStart and read through UserPlayedThisRound.
	/// </summary>
	bool _userPlayedThisRound;
	bool _videoAdsBonusFlag;
	bool _pausedByInterstitial;
	bool _pendingDisplayInterstitial;
	int _pendingDisplayInterstitialIndex;
	bool escPressed;
	bool chuiMode;
	bool bombPressed;
	int starNum;
	/// <summary>
	/// GameStart resets this and matchCombo to 0 each round.
	/// </summary>
	int totalJewels;
	int matchCombo;
	bool pigTrainied;
	/// <summary>
	/// GameStart sets both stage power flags to true each round.
	/// </summary>
	bool stage2PowerFlag;
	bool stage3PowerFlag;

	// Frame counters.
	int frameIndex;
	int frames;
	float timeleft;
	int currentFrameRate;
	int _powerTipsFrameIndex;

	// Deferred checks.
	bool _pendingCheckIfCanSwitch;
	int _pendingCheckFrameIndex;
	bool _pendingCheckEmpty;
	int _pendingCheckEmptyFrameIndex;
	bool _pendingCheckFruitsMoveFlag;
	int _pendingCheckFruitsFrameIndex;
	bool _checkFruitsMovingFlag;
	bool _checkTraningPending;
	int _checkTraningPendingFrameIndex;

	// Destroying, shaking and view window.
	bool destroyingCubesFlag;
	int destroyingCubesFrameIndex;
	int destroyingCubesLastIndex;
	bool destroyCubeCurrentFrameFlag;
	/// <summary>
	/// Shake sets this flag, rewinds shakeFrameIndex and saves the game panel's position in
	/// _shakeOrigPosition as the point to shake around.
	/// </summary>
	bool _shaking;
	int shakeFrameIndex;
	Vector3 _shakeOrigPosition;
	Vector3 _orignalPosition;
	bool _viewWindowSlipping;
	/// <summary>
	/// Starts at VIEW_WINDOW_MOVE_INIT_SPEED, 100.
	/// </summary>
	float viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;

	// Touch, drag and swap.
	int _pressedCubeX = -1;
	/// <summary>
	/// -1 means no cube pressed; InitCubeData restores both pressed coordinates to -1.
	/// </summary>
	int _pressedCubeY = -1;
	int _draggedCubeX;
	int _draggedCubeY;
	int _lastDragX;
	int _lastDragY;
	bool _userDragFlag;
	bool _userDragMatched;
	int moveBlankCubeX = -1;
	int moveBlankCubeY = -1;
	/// <summary>
	/// CheckDisappear reads this to tell a swap match, which resets magicFactor to 1, from a
	/// cascade, which raises it.
	/// </summary>
	bool _switching;
	bool _switchingPass;
	int _switchingCount;
	int _switchingCube1X;
	int _switchingCube1Y;
	int _switchingCube2X;
	int _switchingCube2Y;
	int hintX = -1;
	int hintY = -1;
	int hintDirection;
	bool _hintValid;
	int _selectedJewels;
	int _selectedJewelType;
	int shadowDirect;
	int lastShadowDirect;
	int shadowPowerSelectedNum;

	// Powers.
	GameObject cubePowerObj;
	int _cubePower;
	int _cubePowerX;
	int _cubePowerY;
	int _cubePower1Direction;
	bool _powerCubesCombine;
	int _powerCubeType1;
	int _powerCubeType2;
	GameCube _powerCubeScript1;
	GameCube _powerCubeScript2;
	int _5PowerCubeType;
	int _5PowerX;
	int _5PowerY;
	bool _superPowerFlag;
	int _superPowerFrameIndex;
	GameObject _superBombTargetCube;
	int _superBombTargetCubeType;
	/// <summary>
	/// Passed as PowerFlag to every SuperPower piece and prop3 bullet the helpers spawn.
	/// </summary>
	int _superBombTargetPowerType = -1;
	GameCube _superTargetCubeScript;
	bool powerAnimingFlag;
	int _powerFlyNum;
	int _powerGenNum;
	int flyingCubePowerCount;
	int powerAmtType1;
	int powerAmtType2;
	int powerAmtType3;
	int powerAmtType4;
	int powerAmtType5;
	/// <summary>
	/// GameStart clears all four stage bomb flags; each set flag later gives new cubes outside
	/// state 1 a 1 in 29 chance of becoming its bomb type.
	/// </summary>
	bool _stageBomb1Flag;
	bool _stageBomb2Flag;
	bool _stageBomb3Flag;
	/// <summary>
	/// Type 186 is rolled only if the stage also has at least five cube types.
	/// </summary>
	bool _stageBomb5Flag;

	// Stage targets and flying counters.
	int gatherType1;
	/// <summary>
	/// Filled with the other gather types by GenerateGatherType; GetGatherType maps indexes 1 to 4
	/// onto them.
	/// </summary>
	int gatherType2;
	int gatherType3;
	int gatherType4;
	/// <summary>
	/// GenerateRandomType places a diamond (64) only while this is below 1 and then increments it,
	/// so at most one diamond is added while it stays at 1.
	/// </summary>
	int _currentDiamondNum;
	/// <summary>
	/// Loaded from the stage's diamond target in GameStart and decremented for each diamond
	/// generated.
	/// </summary>
	int _leftDiamondNum;
	/// <summary>
	/// Column chosen by GenerateDiamondPos, rerolled until the top-row cell in it is not blocked.
	/// </summary>
	int _nextDiamondPos;
	GameObject _trappedFruit1;
	GameObject _trappedFruit2;
	int _trappedFruit1Type;
	int _trappedFruit2Type;
	bool _trapped1FruitSelected;
	bool _trapped2FruitSelected;
	/// <summary>
	/// Set when a matched centre cube has type 32, 33 or 34 and passed to every DestroyCube call of
	/// that run.
	/// </summary>
	GameCube _lastEggScript;
	bool _splashTime;
	int _splashTimeIndex;
	int _splashMaxStep;
	int splashBulletNum;
	int _eggFlyingNum;
	int _flyingBeansNum;
	int _flyingMudNum;
	int _flyingHoneyNum;
	int flyingPropsNum;
	int flyingBossBullet;
	int flyingGatherBulletNum;
	int flyingGatherBulletSpriteNum;
	int _whiteJewelsFlying;
	int _elivatorNum;
	int _cubeArrowMovingNum;
	int _cubeColorChangingNum;
	int _cubeColorTypeChangingNum;
	int _moveMuskNum;
	bool _bugDestroyed;
	bool _iceHeartDestroyed;
	bool _spreadIceDestroyed;

	// Purchase records.
	bool _purchaseTestFlag;
	int _purchaseTotalAmount;
	int _purchaseTotalTimes;

	// Prefabs, filled as a scene would.
	public GameObject cubePrefab;
	public GameObject cubeBackgroundPrefab;
	public GameObject cubeFramePrefab;
	public GameObject cubeTestPrefab;
	public GameObject volutionInPrefab;
	public GameObject volutionOutPrefab;
	public GameObject cubePowerPrefab;
	public GameObject cubePowerPiecePrefab;
	public GameObject cubeIcePowerPiecePrefab;
	public GameObject kingCubePowerPiecePrefab;
	public GameObject magicPowerPiecePrefab;
	public GameObject superPowerPiecePrefab;
	/// <summary>
	/// Cloned by SuperPowerPieceFlyFromToCube1 and SuperPowerPieceFlyFromTo1, which give the bullet
	/// a transform to follow.
	/// </summary>
	public GameObject prop3BulletPrefab;
	public GameObject boost3BulletPrefab;
	public GameObject booster2Prefab;
	public GameObject magicSquarePrefab;
	public GameObject cubePowerGenBulletPrefab;
	public GameObject whiteJewelsFlyPrefab;
	public GameObject gatherGeneralBulletPrefab;
	public GameObject gatherGeneralSpriteBulletPrefab;
	public GameObject gatherCandyBulletPrefab;
	public GameObject splashTimeBulletPrefab;
	public GameObject spreadIceBulletPrefab;
	public GameObject mudBulletPrefab;
	public GameObject pumpkinBulletPrefab;
	public GameObject snowMonsterBulletPrefab;
	public GameObject fireBulletPrefab;
	public GameObject fireBurstPrefab;
	public GameObject piggyBulletPrefab;
	public GameObject ballBulletPrefab;
	public GameObject eggyBulletPrefab;
	public GameObject sailBoatPowerPiecePrefab;
	public GameObject spiderBulletPrefab;
	public GameObject axPowerPiecePrefab;
	public GameObject dartsBulletPrefab;
	public GameObject crossBowBulletPrefab;
	public GameObject carriagePowerPiecePrefab;
	public GameObject honeyBulletPrefab;
	public GameObject gameTextPrefab;
	public GameObject victorySpritePrefab;
	public GameObject victoryAnimPrefab;
	public GameObject DestroySandEffectPrefab;
	public GameObject bearDropEffectPrefab;
	public GameObject borderDowngradePrefab;
	public GameObject bowlingBallDropPrefab;
	public GameObject bowlingBreakPrefab;
	public GameObject candyPotBreakPrefab;
	public GameObject candyPotCoverBreakPrefab1;
	public GameObject candyPotCoverBreakPrefab2;
	public GameObject candyPotCoverBreakPrefab3;
	public GameObject candyPotCoverBreakPrefab4;
	public GameObject candyPotCoverBreakPrefab5;
	public GameObject candyPotCoverBreakPrefab6;
	public GameObject destroyFoamEffect1Prefab;
	public GameObject destroyFoamEffect2Prefab;
	public GameObject destroyFoamEffect3Prefab;
	public GameObject destroyFoamEffect4Prefab;
	public GameObject destroyFoamEffect5Prefab;
	public GameObject destroyFoamEffect6Prefab;
	public GameObject destroyFoamEffectNormalPrefab;
	public GameObject destroyFoamFixPrefab;
	public GameObject downgradeFoamPrefab;
	public GameObject driftingBottleBreakPrefab;
	public GameObject driftingBottleDowngradePrefab1;
	public GameObject driftingBottleDowngradePrefab2;
	public GameObject driftingBottleDowngradePrefab3;
	public GameObject driftingBottleDowngradePrefab4;
	public GameObject driftingBottleDowngradePrefab5;
	public GameObject driftingBottleDowngradePrefab6;
	public GameObject enemyDowngradePrefab;
	public GameObject flowerDowngradePrefab;
	public GameObject iceStormEffectPrefab;
	public GameObject mudDowngradePrefab;
	public GameObject mushroomDowngradePrefab;
	public GameObject panBreakEffectPrefab;
	public GameObject panDropEffectPrefab_1;
	public GameObject panDropEffectPrefab_2;
	public GameObject panDropEffectPrefab_3;
	public GameObject panDropEffectPrefab_4;
	public GameObject panDropEffectPrefab_5;
	public GameObject panDropEffectPrefab_6;
	public GameObject piggyDowngradePrefab1;
	public GameObject piggyDowngradePrefab2;
	public GameObject snowDowngradePrefab;
	public GameObject spreadIceBreakPrefab;
	public GameObject twoLightBreakPrefab;

	/// <summary>
	/// Registers this component as the shared instance before any Start runs.
	/// </summary>
	void Awake()
	{
		_instance = this;
	}
}
