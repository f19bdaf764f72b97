/*
 * The tile's fields, constants and the scene-filled prefabs, with the small actions the engine
 * calls: cases, black holes and chain locks taking in a dragged piece, power tiles landing,
 * the output count, the hint marker and the per-frame eggy pot and drag highlight.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	// Cell and gather codes read by StageManager (see CODES.md).
	public const int C_WALL = 28;
	public const int C_GATE = 29;
	public const int C_SUN = 30;
	public const int C_GOLD_STONE = 216;
	public const int C_KEY = 31;
	/// <summary>
	/// The three cloud-chain key codes are consecutive, 93 to 95, one per chain layer.
	/// </summary>
	public const int C_KEY_CLOUD_CHAIN_1 = 93;
	public const int C_KEY_CLOUD_CHAIN_2 = 94;
	public const int C_KEY_CLOUD_CHAIN_3 = 95;
	/// <summary>
	/// Mushroom codes 8 to 12 are the same range that IsMushroomCube and IsMushroom1 to IsMushroom5
	/// test.
	/// </summary>
	public const int C_MUSHROOM_1 = 8;
	public const int C_MUSHROOM_2 = 9;
	public const int C_MUSHROOM_3 = 10;
	public const int C_MUSHROOM_4 = 11;
	public const int C_MUSHROOM_5 = 12;
	public const int C_CHAIN = 211;
	public const int C_MUD = 18;
	public const int C_SAND = 664;
	public const int C_MUSK = 606;
	public const int C_HAT = 752;
	/// <summary>
	/// C_ENEMY is the first of the enemy range 24 to 26 that IsEnemyCube accepts.
	/// </summary>
	public const int C_ENEMY = 24;
	public const int C_CAGE_SINGLE = 22;
	public const int C_CAGE_COUPLE = 23;
	/// <summary>
	/// C_FLOWER is the last of the flower range 36 to 38.
	/// </summary>
	public const int C_FLOWER = 38;
	/// <summary>
	/// The three ice heart codes 956 to 958 are the ones IsIceHeartCube1 to IsIceHeartCube3 test.
	/// </summary>
	public const int C_ICE_HEART = 956;
	public const int C_ICE_HEART_2 = 957;
	public const int C_ICE_HEART_3 = 958;
	/// <summary>
	/// C_UFO is the code IsUFOCube2 tests; IsUFOCube also accepts 750.
	/// </summary>
	public const int C_UFO = 751;
	/// <summary>
	/// C_PIGGY is the first of the piggy range 747 to 749.
	/// </summary>
	public const int C_PIGGY = 747;
	/// <summary>
	/// C_BOWLING, C_PAN and C_BEAR are each the base piece of a 2x2 group; the top, right and
	/// top-right pieces follow as the code plus 1, 2 and 3.
	/// </summary>
	public const int C_BOWLING = 765;
	public const int C_PAN = 769;
	public const int C_BEAR = 773;
	public const int C_SPREAD_ICE = 787;
	public const int C_SUPERBLOCK = 663;
	public const int C_BOMB_5 = 786;

	public const int CHAIN_SPIDER = 11;

	// Frame counts, depths and speeds (degrees, alpha or scale per second unless per frame).
	private const int PENDING_DESTROY_FRAME_COUNT_FALL = 12;
	private const int POWER_TIPS_FRAME_COUNT = 100;
	private const int BALL_SPOT_SCALE_5 = 40;
	private const int BEAR_SHAKE_FRAME_COUNT = 60;
	private const int BOWLING_SHAKE_FRAME_COUNT = 60;
	private const int MUSK_MOVE_FRAME_NORMAL = 26;
	private const float BALL_SPOT_SCALE_TWEEN_TIME = 0.5f;
	private const float BLOCK_FALL_ROTATE_SPEED = 180f;
	private const float BOMB_LABEL_ALPHA_STEP = 0.1f;
	private const float CARRIAGE_BACK_W_ROTATE_SPEED = 120f;
	private const float CARRIAGE_FRONT_W_ROTATE_SPEED = 140f;
	private const float FLOWER_ROATE_STEP = 300f;
	private const float MUSK_ALPHA_SPEED = 2f;
	private const float POWER_TIPS_HIDE_ALPHA_SPEED = 1.414f;
	private const float POWER_TIPS_SHOW_ALPHA_MIN = 0.5f;
	private const float SNIFF_SHAKE_SCALE_STEP = 0.005f;
	private const float SPEED_FACTOR_STEP = 1f;
	private const float SPLIT_SCALE_STEP = 1.04f;
	/// <summary>
	/// The windmill speed lies between WINDMILL_ROTATE_MIN_SPEED and this maximum. Slowing from 720
	/// to 30 at 360 degrees per second takes (720 - 30) / 360, about 1.9 seconds.
	/// </summary>
	private const float WINDMILL_ROTATE_MAX_SPEED = 720f;
	private const float WINDMILL_ROTATE_MINUSE_ACC = 360f;
	private const float WINDMILL_ROTATE_MIN_SPEED = 30f;

	// Prefabs, filled by the scene.
	public GameObject FruitChainPrefab;
	public GameObject SliderSpritePrefab;
	public GameObject GatherBulletPrefab;
	public GameObject EggBulletPrefab;
	public GameObject TrappedPrefab;
	/// <summary>
	/// TrappedLabelPrefab also supplies the "xN" output label that OutputUpdate creates.
	/// </summary>
	public GameObject TrappedLabelPrefab;
	public GameObject DestroyEffectCube1;
	public GameObject DestroyEffectCube2;
	public GameObject DestroyEffectCube3;
	public GameObject DestroyEffectCube4;
	public GameObject DestroyEffectCube5;
	public GameObject DestroyEffectCube6;
	public GameObject DestroyEffectLighting;
	public GameObject DestroyEffectSand;
	public GameObject bombCounterLabelPrefab;
	public GameObject bombEffectPrefab;
	public GameObject bombPowerStarBurstPrefab;
	public GameObject bombSplashPrefab;
	public GameObject chainDestroyPrefab;
	public GameObject cloudDestroyPrefab;
	public GameObject coinsBulletPrefab;
	public GameObject coinsLightPrefab;
	public GameObject cubeLinePrefab;
	public GameObject cubePowerPrefab;
	public GameObject eggGrowStarPrefab;
	public GameObject firePrefab;
	public GameObject firePrefab2;
	public GameObject firePrefab3;
	public GameObject fruitTrappedBulletPrefab;
	/// <summary>
	/// ShowHint instantiates this prefab at most once per tile.
	/// </summary>
	public GameObject hintDotPrefab;
	public GameObject iceStormPrefab;
	public GameObject muskDestroyPrefab;
	public GameObject pumpkinFirePrefab;
	public GameObject rockDestroyEffectPrefab;
	public GameObject skullDeathPrefab;
	public GameObject spiderDestroyPrefab;
	public GameObject spiderNetDestroyPrefab;
	public GameObject superPowerLightPrefab;

	/// <summary>
	/// BlackHoleSize is set by EnableBlackHole and lowered once per piece in
	/// BlackHoleJewelMoveInStart. The hole closes when it reaches zero or below.
	/// </summary>
	public int BlackHoleSize;
	public int CubeLightLevel;
	/// <summary>
	/// With the default of 1, no count label is shown; OutputUpdate compares this value with
	/// _shownOutputNum.
	/// </summary>
	public int OutputNum = 1;
	public bool MatchRowFlag;
	public bool MatchColumFlag;
	public bool PiggyTarget;

	// Position and motion.
	private int _type;
	/// <summary>
	/// _xCo and _yCo are the board cell that BlackHoleJewelMoveInStart passes to
	/// NotifyCubeTypeChanged.
	/// </summary>
	private int _xCo;
	private int _yCo;
	private int _lastCOX;
	private int _lastCOY;
	private int _lastXTemp = -1;
	private int _lastYTemp = -1;
	private bool _moving;
	private bool _falling;
	private bool _falled;
	private bool _fallingClear;
	private float _moveSpeed;
	private bool _fruitsDragFlag;
	private bool _fruitsMoveFlag;
	private int _arrowMovingDirection;
	private bool _arrowMovingHalfFlag;
	private Vector3 _arrowMovingHalfPos;
	private bool _volutionMovingFlag;
	private bool _volutionHalfFlag;
	private Vector3 volutionP1;
	private Vector3 volutionP2;
	private bool _reinitFlying;
	private int _reinitFlyFrameIndex;
	private int _reinitFlyDirectionX;
	private int _reinitFlyDirectionY;
	private bool _pendingFall;
	private int _pendingFallFrameCount;
	private bool _pendingSlide;
	private int _pendingSlideFrameIndex;
	private int _pendingSlideX;
	private int _pendingSlideY;
	private bool _pendingDestroy;
	private int _pendingDestroyFrameCount;
	private int _delayFrames;
	private bool _destroying;
	private Vector3 lastPosition;
	private float destroyingShakeFactor = 0.5f;
	private bool _pendingDiamondGather;
	private int _pendingDiamondFrameIndex;
	private bool haveDestroyed;
	private bool haveDestroyedByPower;
	private bool pigDestroyFlag;

	// Touch and selection.
	private bool _press;
	private Vector3 _touchStartPosition;
	private bool _covered;
	private bool _focus;
	private bool _selected;
	private int _selectedType;
	private UISprite _cubeLine;
	private Quaternion cubeLineOrigRotation = Quaternion.identity;
	/// <summary>
	/// A non-null hintDot means the dot is already shown, so repeated ShowHint calls still make
	/// only one.
	/// </summary>
	private GameObject hintDot;
	private int hintIndex;
	private int[] hintPos;
	/// <summary>
	/// _dragHighlightScale is the current uniform scale. UpdateDragHighlightScale eases it between
	/// 1 and 1.15.
	/// </summary>
	private float _dragHighlightScale = 1f;
	/// <summary>
	/// _shownOutputNum is the last OutputNum drawn. It starts at 1, like OutputNum, so a fresh tile
	/// neither pulses nor shows a label.
	/// </summary>
	private int _shownOutputNum = 1;

	// Appearance.
	private UISprite _cubeBackgroundSprite;
	/// <summary>
	/// Awake captures this rest rotation from the Background sprite.
	/// </summary>
	private Quaternion origRotation = Quaternion.identity;
	/// <summary>
	/// -1 means no index has been set yet; GetCubeRandomIndex returns it as is.
	/// </summary>
	private int _cubeRandomIndex = -1;
	private int _cubeDiamondIndex = -1;
	private bool _colorTypeChanging;
	private bool _colorTypeChangingDownFlag;
	private bool _colorTypeChangedFlag;
	private GameObject _cubePowerObj;
	private bool testCube;
	private UILabel testLabel;

	// Powers and power tips.
	private bool _powerBomb;
	private bool _powerBomb5;
	private bool _powerDestroyAll;
	private bool _powerDestroyColum;
	private bool _powerDestroyCross;
	private bool _powerDestroyRow;
	private bool _powerDestroyThisType;
	private bool _powerFlag;
	private int _powerFrameIndex;
	private bool _powerToBeFlag;
	private bool powerFruitsLiveOneStepFlag;
	private bool _powerTipsFlag;
	private int _powerTipsType;
	private UISprite _powerTipsSprite;
	private bool _powerTipsAlphaIncreaseFlag;
	private GameCube _powerTipsTargetCube;
	private int _powerTipsTargetBlockNum;
	private int _fruitScore;

	// Bounce ("sniff") animations.
	private int _sniff;
	private bool _backupedPos;
	private Vector3 _sniffOriPosition;
	private Quaternion _sniffOriRotate = Quaternion.identity;
	private Vector3 _sniffOriScale = new Vector3(1f, 1f, 1f);
	private bool _sniffFlag;
	private float _sniffHorAmt;
	private float _sniffHorAmtMax = 0.05f;
	private bool sniffFallJumpDirection;
	private int sniffFallJumpScaleTimes;
	private float sniffFallJumpWScaleAmt = 1f;
	private bool sniffSelectJumpDirection;
	private int sniffSelectJumpScaleTimes;
	private float sniffSelectJumpWScaleAmt = 1f;
	private bool sniffStageJumpDirection;
	private int sniffStageJumpScaleTimes;
	private float sniffStageJumpWScaleAmt = 1f;
	private float sniffStageJumpScaleStep = 0.02f;
	private bool sniffDragSwiping;
	private bool sniffDragSwipLeft;
	private bool sniffDragSwipMagicFlag;
	private bool sniffDragSwipeDirection;
	private int sniffDragSwipeScaleTimes;
	private float sniffDragSwipeWScaleAmt = 1f;
	private bool sniffDestroyScaleDirection;
	private int sniffDestroyScaleTimes;
	private float sniffDestroyScaleAmt = 1f;
	private bool sniffOutputIncreaseDirection;
	private int sniffOutputIncreaseScaleTimes;
	private float sniffOutputIncreaseAmt = 1f;
	private float sniffOutputIncreaseWScaleAmt = 1f;
	private bool sniffHintFlag;
	private int sniffHintDirection;
	private int sniffHintFrameIndex;
	private int sniffHintTimes;
	private int maxSniffHintTimes;
	private int shakeSniffIndex;

	// Chains, musk, trapped, case and bomb.
	private int chainType;
	private int muskType;
	private UISprite _muskSprite;
	private int _muskMoveType;
	private int _muskMoveFrameIndex;
	private int _muskMoveDirection;
	private Quaternion _muskOrigRotation = Quaternion.identity;
	private UISprite _spreadIceSprite;
	private bool _trapped;
	private int _trappedType;
	private int _trappedCredit;
	private int _targetTrappedCredit;
	private bool _trappedFill;
	/// <summary>
	/// _caseCubeType is the piece kind the case accepts, and _caseTargetCredit is how many it
	/// takes; both are set by EnableCase.
	/// </summary>
	private int _caseCubeType;
	private int _caseTargetCredit;
	private int _bombCounter;
	private UILabel _bombCounterLabel;
	private bool _bombLabelDownFlag;
	private bool _bombLabelUpFlag;

	// Special tiles.
	private GameCube _lastEggScript;
	private int _eggBulletNum;
	private bool _eggGrowFlag;
	/// <summary>
	/// Level 1 gives the eggy pot a zero tremble gap in UpdateEggyPotAnim.
	/// </summary>
	private int _eggyPotLevel = 1;
	private int _liveLives;
	private bool _fireTargetted;
	private bool _dartsTargetted;
	private bool _crossBowTargetted;
	private GameObject fireParticleObj;
	private ParticleSystem fireParticleSystem;
	private GameObject enemy1FireObj_1;
	private GameObject enemy1FireObj_2;
	private UISprite _piggySprite;
	private int _bugFrameIndex;
	private bool _flowerRotating;
	private int _flowerRotateFrameIndex;
	private UISprite _carriageBackWSprite;
	private UISprite _carriageFrontWSprite;
	private int _carriageFrameIndex;
	private bool _carriageFloatUpFlag;
	private int _ballSpotLevel = 1;
	private UISprite _ballSpotSprite;
	private bool _ballScaleDirectionFlag;
	private int _washerLevel = 1;
	private UISprite _washerSprite;
	private Quaternion _washerOrigRotation = Quaternion.identity;
	private int _driftingBottleLevel = 1;
	private int _driftingBottleType;
	private int _bowlingLevel = 1;
	private int _bowlingFrameIndex;
	private bool _bowlingShakeFlag;
	private float _bowlingShakeGap;
	private Vector3 _bowlingOrigPosition;
	private UISprite[] _bowlingBallSprites;
	private Vector3[] _bowlingBallOrigPosition;
	private Quaternion _bowlingBallOrigRotation = Quaternion.identity;
	private int _panLevel = 1;
	private GameCube _panBaseCube;
	private int _panFrameIndex;
	private bool _panShakeFlag;
	private float _panShakeGap;
	private Vector3 _panOrigPosition;
	private UISprite[] _panSprites;
	private Vector3[] _panBallOrigPosition;
	private int _bearLevel;
	private int _bearMaxLevel;
	private GameCube _bearBaseCube;
	private int _bearAttackCounter = 3;
	private int _bearFrameIndex;
	private bool _bearShakeFlag;
	private float _bearShakeGap;
	private Vector3 _bearOrigPosition;
	private UISprite _bearLifeBarBg_1;
	private UISprite _bearLifeBarBg_2;
	private UISprite _bearLifeBarBg_3;
	private UISprite _bearLifeBarBg_4;
	private UISprite _bearLifeBarFg_1;
	private UISprite _bearLifeBarFg_2;
	private UISprite _bearLifeBarFg_3;
	private UISprite _bearLifeBarFg_4;
	private int _spiderLife;
	private int _spiderMaxLive;
	private bool _spiderDestroyed;
	private UISprite _spiderLifeBarBg;
	private UISprite _spiderLifeBarFg;
	private int _windmillSecNum;
	/// <summary>
	/// The windmill starts at its slowest rotation speed.
	/// </summary>
	private float _windmillRotateSpeed = WINDMILL_ROTATE_MIN_SPEED;
	private GameObject _windmillWrapperObj;
	private UISprite _windmillSec1;
	private UISprite _windmillSec2;
	private UISprite _windmillSec3;
	private UISprite _windmillSec4;
	private UISprite _windmillSec5_1;
	private UISprite _windmillSec5_2;
	private UISprite _windmillSec6;
	private bool _windmillSec1Flag;
	private bool _windmillSec2Flag;
	private bool _windmillSec3Flag;
	private bool _windmillSec4Flag;
	private bool _windmillSec5Flag;
	private bool _windmillSec6Flag;

	void Awake()
	{
		// The tile's own picture is the prefab's Background child; its rotation is the rest pose.
		_cubeBackgroundSprite = transform.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite;
		origRotation = _cubeBackgroundSprite.transform.localRotation;
	}

	/// <summary>
	/// Covered and CoveredEx read and write the same _covered field, so setting either changes
	/// both.
	/// </summary>
	public bool Covered
	{
		get { return _covered; }
		set { _covered = value; }
	}

	public bool CoveredEx
	{
		get { return _covered; }
		set { _covered = value; }
	}

	/// <summary>
	/// TargetTrappedCredit passes the value through with no range check.
	/// </summary>
	public int TargetTrappedCredit
	{
		get { return _targetTrappedCredit; }
		set { _targetTrappedCredit = value; }
	}

	public int GetCubeRandomIndex()
	{
		return _cubeRandomIndex;
	}

	/// <summary>
	/// Marks this tile as one of the hinted group with the hint dot at its centre; a press removes it.
	/// </summary>
	public void ShowHint()
	{
		// A tile that is already hinted keeps its existing dot.
		if (hintDot != null)
		{
			return;
		}
		hintDot = GameObject.Instantiate(hintDotPrefab) as GameObject;
		hintDot.transform.parent = this.transform;
		hintDot.transform.localScale = new Vector3(1, 1, 1);
		// The dot sits at the tile centre at local z -10, in front of the tile picture.
		hintDot.transform.localPosition = new Vector3(0, 0, -10);
	}

	/// <summary>
	/// Run by the engine once the board settles: a tile whose output grew pulses, and a tile giving
	/// more than one shows its count.
	/// </summary>
	public void OutputUpdate()
	{
		// An unchanged count returns at once, so repeated calls after the board settles neither
		// pulse nor touch the label.
		if (OutputNum == _shownOutputNum)
		{
			return;
		}
		// Only a rise pulses. For example, going from 1 to 3 pulses, plays the engine effect and
		// shows "x3"; a later drop to 2 just relabels "x2" without a pulse.
		if (OutputNum > _shownOutputNum)
		{
			SniffOutputIncrease();
			GameEngine.GetInstance().ShowOutputNumIncreaseEffect(this);
		}
		_shownOutputNum = OutputNum;
		// A count of 1 or less, including zero or a negative count, removes the label instead of
		// showing it.
		if (OutputNum <= 1)
		{
			HideOutputNum();
			return;
		}
		UILabel label;
		// The label is created on first need and then found again by the name "OutputNum", the
		// same name HideOutputNum looks for.
		if (transform.FindChild("OutputNum") == null)
		{
			GameObject go = GameObject.Instantiate(TrappedLabelPrefab) as GameObject;
			go.transform.parent = this.transform;
			// The label is offset toward the lower left of the tile, at z -10 and depth 20, so it
			// draws above the case and move-in sprites.
			go.transform.localPosition = new Vector3(-22, -30, -10);
			go.transform.localScale = new Vector3(25, 25, 1);
			go.name = "OutputNum";
			label = go.GetComponent(typeof(UILabel)) as UILabel;
			label.depth = 20;
		}
		else
		{
			label = transform.FindChild("OutputNum").GetComponent(typeof(UILabel)) as UILabel;
		}
		label.text = "x" + OutputNum;
	}

	public void HideOutputNum()
	{
		if (transform.FindChild("OutputNum") != null)
		{
			Destroy(transform.FindChild("OutputNum").gameObject);
		}
	}

	/// <summary>
	/// A flying power has landed on this tile: type 1 makes a row rocket, type 2 (the turned light) a
	/// column rocket.
	/// </summary>
	public void NotifyCubePowerGen(GameObject powerObj, int type)
	{
		// The flying power object is destroyed before the tile changes.
		Destroy(powerObj);
		// Type 2 maps to code 3, a column rocket. Type 1 and any other value map to code 2, a row
		// rocket.
		ChangeToPowerCube(type == 2 ? 3 : 2);
	}

	/// <summary>
	/// powerType uses ChangeToPowerCube's codes (1 bomb, 2 row, 3 column, 5 super, 6 bomb 5).
	/// </summary>
	public void NotifyCubePowerGenEx(int powerType)
	{
		ChangeToPowerCube(powerType);
	}

	/// <summary>
	/// caseType is the case tile (881, 891, 901, 911 or 921), caseNum the pieces it takes and cubeType
	/// the piece kind it accepts. The "+N" sprite shows how many are still missing.
	/// </summary>
	public void EnableCase(int caseType, int caseNum, int cubeType)
	{
		// The tile code changes first, and then the case state is reset: _caseCredit starts at 0
		// and the sprite name is built from caseNum. For example, caseNum 3 gives "+3".
		ChangeCubeType(caseType);
		_caseCubeType = cubeType;
		_caseTargetCredit = caseNum;
		_caseCredit = 0;
		GameObject go = Instantiate(FruitChainPrefab) as GameObject;
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0, 0, -10);
		// The "+N" sprite is half the tile width and height, centred at z -10.
		go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth / 2, GameEngine.GetInstance().tileHeight / 2, 1);
		go.name = "CaseNum";
		_caseNumSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		_caseNumSprite.spriteName = "+" + caseNum;
		// Depth 16 keeps the "+N" sprite under the move-in sprites at depth 17.
		_caseNumSprite.depth = 16;
	}

	/// <summary>
	/// An open hole of any piece kind that swallows size pieces.
	/// </summary>
	public void EnableBlackHole(int size)
	{
		// Code 868 is the any-kind hole, for which GetHoleType returns -1.
		ChangeCubeType(868);
		BlackHoleSize = size;
	}

	/// <summary>
	/// A piece dragged in from (dx, dy) flies into the hole. The last one closes it: every open hole
	/// code is followed by its closed one (868 and 869, 800 and 801, ...).
	/// </summary>
	public void BlackHoleJewelMoveInStart(float dx, float dy, int cubeType)
	{
		StartMoveIn("Cube" + cubeType, dx, dy, "BlackHoleJewelMoveInEnd");
		// The count drops when the flight starts, not when it ends. With size 2, the first call
		// leaves the hole open at 1, and the second closes it at 0 while that last piece is still
		// flying in.
		BlackHoleSize--;
		if (BlackHoleSize <= 0)
		{
			// IsBlackHole accepts both the open and the closed code, so a closed hole is still
			// treated as a hole.
			ChangeCubeType(_type + 1);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	private void BlackHoleJewelMoveInEnd()
	{
		// Only the arrived sprite is removed here; the hole's count was already taken at the
		// start.
		DestroyMoveIn();
	}

	public void CaseJewelMoveInStart(float dx, float dy)
	{
		// The sprite shows the case's accepted kind, not whatever was dragged, and the case gains
		// credit only on arrival, in CaseJewelMoveInEnd.
		StartMoveIn("Cube" + _caseCubeType, dx, dy, "CaseJewelMoveInEnd");
	}

	private void CaseJewelMoveInEnd()
	{
		DestroyMoveIn();
		// The sprite is removed before CaseAddJewel runs.
		CaseAddJewel();
	}

	/// <summary>
	/// The key dragged in from (dx, dy) opens the lock when it arrives.
	/// </summary>
	public void LockKeyMoveInStart(float dx, float dy)
	{
		StartMoveIn("ChainKey", dx, dy, "LockKeyMoveInEnd");
	}

	private void LockKeyMoveInEnd()
	{
		DestroyMoveIn();
		// The chain is released only once the key sprite reaches the centre.
		DisableChain();
	}

	/// <summary>
	/// The sprite starts at local offset (dx, dy), is sized like a cube sprite, and slides linearly
	/// to the centre in 0.3 seconds. iTween then calls onComplete by name on this tile, so the
	/// string must match a method of GameCube.
	/// </summary>
	private void StartMoveIn(string spriteName, float dx, float dy, string onComplete)
	{
		GameObject go = Instantiate(FruitChainPrefab) as GameObject;
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(dx, dy, -10);
		go.transform.localScale = new Vector3(GameEngine.GetInstance().GetCubeSpriteWidth(), GameEngine.GetInstance().GetCubeSpriteHeight(), 1);
		go.name = "MoveIn";
		UISprite sprite = go.GetComponent(typeof(UISprite)) as UISprite;
		sprite.spriteName = spriteName;
		// Depth 17 draws the incoming piece over the case's "+N" sprite.
		sprite.depth = 17;
		iTween.MoveTo(go, iTween.Hash("position", new Vector3(0, 0, -10), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", onComplete, "onCompleteTarget", gameObject));
	}

	private void DestroyMoveIn()
	{
		// Move-ins end in the order they started, so the first one found is the one that arrived.
		if (transform.FindChild("MoveIn") != null)
		{
			GameObject go = transform.FindChild("MoveIn").gameObject;
			// The sprite is renamed because Unity's Destroy only takes effect at the end of the
			// frame. Without the rename, a second arrival in the same frame would find this
			// finished sprite again instead of its own.
			go.name = "MoveInDone";
			Destroy(go);
		}
	}

	/// <summary>
	/// A pressed tile swells to 1.15 while the finger is down and shrinks back once it lifts.
	/// </summary>
	public void UpdateDragHighlightScale()
	{
		// The target is 1.15 only while this tile is pressed and at least one touch is active;
		// with touchCount at 0 it is 1.
		float target = _press && Input.touchCount > 0 ? 1.15f : 1f;
		// Exact comparison works because the snap below assigns the target value exactly.
		if (_dragHighlightScale == target)
		{
			return;
		}
		// At 1.5 units per second, growing from 1 to 1.15 takes 0.1 seconds, which is six frames
		// of 0.025 at 60 frames per second.
		float step = 1.5f * Time.deltaTime;
		// Snapping to the target when within one step avoids overshooting and oscillating around
		// it.
		if (Mathf.Abs(target - _dragHighlightScale) <= step)
		{
			_dragHighlightScale = target;
		}
		else
		{
			_dragHighlightScale += target > _dragHighlightScale ? step : -step;
		}
		// The whole local scale is overwritten while easing, with z fixed at 1.
		transform.localScale = new Vector3(_dragHighlightScale, _dragHighlightScale, 1f);
	}

	/// <summary>
	/// The eggy pot trembles harder as it fills: still at level 1, then 2, 4 and 6 units.
	/// </summary>
	public void UpdateEggyPotAnim()
	{
		// Only the eggy pot, code 764, trembles.
		if (_type != 764)
		{
			return;
		}
		// For example, at level 3 the gap is 4, so each axis gets a fresh random offset between -4
		// and 4 on every call.
		float gap = (_eggyPotLevel - 1) * 2f;
		// The scale is rebuilt from the cube sprite size on each call rather than added to, so the
		// tremble never drifts.
		_cubeBackgroundSprite.transform.localScale = new Vector3(GameEngine.GetInstance().GetCubeSpriteWidth() + Random.Range(-gap, gap),
			GameEngine.GetInstance().GetCubeSpriteHeight() + Random.Range(-gap, gap), 1);
	}
}
