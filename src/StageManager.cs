/*
 * Holds the live state of the level being played and the player's saved progress across all
 * levels. A single lazily created instance loads stage data from StageData into fixed 80×12 grids,
 * copies the board size into GameEngine and derives the goal parameters; the game then reads
 * moves, goal counts and boss values through its properties. CaculateScores and GetStarsFillAmount
 * turn the four gather slots, or the boss cube count, into a percentage and three star fill
 * values. Static helpers keep best score, stars, unlock state and highest stage in PlayerPrefs,
 * only ever raising scores and stars, and pass new records on to the leaderboard and data server.
 */
using UnityEngine;
using Facebook.Unity;

public partial class StageManager
{
	/// <summary>
	/// Mode values arrive through the out parameter of GetStageData and are exposed by StageMode;
	/// the boss value sends both scoring methods down their boss path.
	/// </summary>
	public const int STAGE_MODE_SCORE = 1;
	public const int STAGE_MODE_MUD_CLEAR = 2;
	public const int STAGE_MODE_GATHER = 3;
	public const int STAGE_MODE_DIAMOND = 4;
	public const int STAGE_MODE_MUSHROOM = 5;
	public const int STAGE_MODE_RESCUE = 6;
	public const int STAGE_MODE_ENEMY = 7;
	public const int STAGE_MODE_RESCUE_FROM_MUD = 8;
	public const int STAGE_MODE_COLOR_SQE = 9;
	public const int STAGE_MODE_EGG = 10;
	public const int STAGE_MODE_FLOWER = 11;
	public const int STAGE_MODE_PIG = 12;
	public const int STAGE_MODE_BOSS = 13;	

	/// <summary>
	/// Upper bound for the indexes accepted by GetColorSeq and GetColorSeqCubeType; an index
	/// outside 0..6 returns 0 and never reads the arrays.
	/// </summary>
	const int MAX_COLOR_SEQ_COUNT = 7;
	
	/// <summary>
	/// PlayerPrefs key names. The per-stage records append the stage number, so the best score for
	/// stage 12 is kept under "StarScoreRecord12"; HighestStage and the completion flag use the
	/// bare key.
	/// </summary>
	const string HIGHEST_STAGE_RECORD_PREFIX = "HighestStageRecord";
	const string LOCK_RECORD_PREFIX = "StageLockRecord";
	const string STAR_RECORD_PREFIX = "StarLockRecord";
	const string SCORE_RECORD_PREFIX = "StarScoreRecord";
	const string FIRST_60_STAGES_COMPLETE = "First80StagesComplete";

	public const string FIRST_LAUNCH_RECORD_PREFIX = "FirstLaunchRecordPrefix";

	const string convertFileName = "convertOutPut.txt";
	
	/// <summary>
	/// Update runs CheckLoseDo only once checkLoseFrameIndex is strictly greater than this, so with
	/// the index starting at 0 the check fires on the 51st call after it is armed.
	/// </summary>
	const int CHECK_LOSE_DELAY_FRAME = 50;	//50 frames

	static StageManager _instance;

	/// <summary>
	/// Board size in use. It is overwritten from StageData after every load and written into
	/// GameEngine at the same time so both agree; CloudWallNum and MushroomNum scan only this
	/// region of the 80×12 grids.
	/// </summary>
	int row;
	int colum;
 	int _cubeTypeCount = 0;

	int _currentStage;
 	int _stageMode = STAGE_MODE_SCORE;
  	/// <summary>
  	/// Layer grids allocated once in the constructor at 80×12 and passed by ref to GetStageData, so
  	/// every load refills the same arrays.
  	/// </summary>
  	int[,] _stageData;
	int[,] _stageDataArrow;
	int[,] _stageDataBorder;
	int[,] _stageDataColor;
	int[,] _stageDataVolution;
	int[,] _stageDataSand;
	int[,] _stageDataMud;
	int wallNum;

  	/// <summary>
  	/// _stageMoves is the count used during play, while _stageOrigMoves keeps the loaded value for
  	/// TargetMoves.
  	/// </summary>
  	int _stageMoves;
  	int _stageOrigMoves;
  	int _fullScore = 0;
 	int _targetScore = 0;
  	int _colorSeqCount;
  	int _targetColorSeqCount;

  	public int[] _colorSeq;
  	int[] _colorSeqCubeType;

  	/// <summary>
  	/// The four gather slots are parallel: slot n uses _gatherNumN for progress, _gatherTargetN for
  	/// the goal and _gatherTargetNEnabel to say whether the slot counts. Every accessor numbers the
  	/// slots 1 to 4.
  	/// </summary>
  	int _gatherNum1;
  	int _gatherNum2;
  	int _gatherNum3;
  	int _gatherNum4;

  	int _gatherTarget1;
  	int _gatherTarget2;
  	int _gatherTarget3;
  	int _gatherTarget4;

  	bool _gatherTarget1Enabel = false;
  	bool _gatherTarget2Enabel = false;
  	bool _gatherTarget3Enabel = false;
  	bool _gatherTarget4Enabel = false;

  	int _diamondNum = 0;
  	int _targetDiamondNum = 0;

	int _mushroomNum = 0;
  	int _targetMushroomNum = 0;

	int _targetEnemyNum = 0;

	int _eggNum = 0;
  	int _targetEggNum = 0;

	int _flowerNum = 0;
  	int _targetFlowerNum = 0;	

  	int _pigNum = 0;
  	int _targetPigNum = 0;

  	/// <summary>
  	/// BossTarget scales _bossTarget by this percentage, and both scoring methods compare
  	/// _bossCubeNum against that scaled value.
  	/// </summary>
  	float _bossLifePercent = 1.0f;
  	int _bossTarget = 0;
  	int _bossCubeNum = 0;
  	int _bossCubeType1;
  	int _bossCubeType2;
  	int _bossCubeType3;

	int _rescueNum = 0;
  	int _targetRescueNum = 0;	

	int _rescueCredit1 = 0;
	int _rescueCredit2 = 0;
	int _rescueCredit3 = 0;
	int _rescueCredit4 = 0;

	/// <summary>
	/// In-memory copy of the first-launch flag, read once at construction; 1 means first launch.
	/// </summary>
	int firstLaunch;

	/// <summary>
	/// Delayed lose check: checkLoseFlag arms it and checkLoseFrameIndex counts the Update calls
	/// since then.
	/// </summary>
	bool checkLoseFlag = false;
	int checkLoseFrameIndex = 0;

	/// <summary>
	/// Loads stage 1, so the instance holds a board before any level is chosen. The row and colum
	/// read first are replaced once the load is done, when they are read again from StageData and
	/// written back into GameEngine. GetStageParams runs last, after the board, mode, moves and
	/// size are set.
	/// </summary>
	private StageManager ()
	{
		row = GameEngine.GetInstance().row;
		colum = GameEngine.GetInstance().colum;
		
		_currentStage = 1;

		_stageData = new int[80, 12];
		_stageDataArrow = new int[80, 12];
		_stageDataVolution = new int[80, 12];
		_stageDataColor = new int[80, 12];
		_stageDataBorder = new int[80, 12];
		_stageDataSand = new int[80, 12];
		_stageDataMud = new int[80, 12];
		
		// GetStageData refills the grids in place and sets mode, moves and cube type count through
		// out parameters; its return value is kept as wallNum.
		wallNum = StageData.GetInstance().GetStageData( _currentStage, ref _stageData, ref _stageDataArrow, ref _stageDataBorder, ref _stageDataColor, ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, out _stageMode, out _stageMoves, out _cubeTypeCount );
		
		// Keep the loaded move count before play starts changing _stageMoves.
		_stageOrigMoves = _stageMoves;

		row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
		colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();
				
		GetStageParams();

		// The default of 1 applies when the key has never been written, so a fresh install reports
		// a first launch until DisableFirstLaunch saves 0.
		firstLaunch = PlayerPrefs.GetInt(FIRST_LAUNCH_RECORD_PREFIX, 1);
	}
	
	
	public int cubeTypeCount
	{
		get {
			return _cubeTypeCount;
		}
	}
	
	public int ColorSeqCount
	{
		get {
			return _colorSeqCount;
		}
		// The value is clamped only from above, at the target. With a target of 5, setting 7
		// stores 5; a negative value is stored as given.
		set {
			_colorSeqCount = value;
			if(_colorSeqCount > _targetColorSeqCount)
			{
				_colorSeqCount = _targetColorSeqCount;
			}
		}
	}
	
	public int CubeTypeCount
	{
		get {
			return _cubeTypeCount;
		}
	}
	
	public int TargetColorSeqCount
	{
		get {
			return _targetColorSeqCount;
		}		
	}
	
	public int GetColorSeq(int ti)
	{
		// Keeps the index within 0..6 before the array is read; any other index gives 0.
		if(ti < 0 || ti >= MAX_COLOR_SEQ_COUNT) return 0;
		
		return _colorSeq[ti];
	}
	
	public int GetColorSeqCubeType(int ti)
	{
		if(ti < 0 || ti >= MAX_COLOR_SEQ_COUNT) return 0;
		
		return _colorSeqCubeType[ti];
	}
	
	public bool GatherTargetEnable(int i)
	{
		// Only slots 1 to 4 exist; any other number reports the slot as disabled.
		switch(i)
		{
		case 1:
			return _gatherTarget1Enabel;
			
		case 2:
			return _gatherTarget2Enabel;
			
		case 3:
			return _gatherTarget3Enabel;
			
		case 4:
			return _gatherTarget4Enabel;
		}
		
		return false;
	}
	
	public int BossTarget
	{
		get {
			// Scaled and truncated goal. With _bossTarget 250 and a life percentage of 0.4 it
			// returns 100; at 0.33 it returns 82, since 82.5 is cut to 82.
			return (int)(_bossTarget * BossLifePercent);
		}
	}
	
	public int GetRescueCredit(int ind)
	{

		// Indexes 1 to 4 pick their own credit; any other index falls back to the credit of slot
		// 1.
		switch(ind)
		{
		case 1:
			return _rescueCredit1;
		case 2:
			return _rescueCredit2;
		case 3:
			return _rescueCredit3;
		case 4:
			return _rescueCredit4;
		}
		
		return _rescueCredit1;
	}
	
	public int RescueNum
	{
		get {
			return _rescueNum;
		}
		set {
			_rescueNum = value;
		}
	}
	
	public int TargetRescueNum
	{
		get {
			return _targetRescueNum;
		}
	}
	
	public int PigNum
	{
		get {
			return _pigNum;
		}
	}
	
	public int PigTarget
	{
		get {
			return _targetPigNum;
		}
	}
	
	public int FlowerNum
	{
		get {
			return _flowerNum;
		}
	}
	
	public int FlowerTarget
	{
		get {
			return 	_targetFlowerNum; 
		}
	}
	
	public int EggNum
	{
		get {
			return _eggNum;
		}
	}
	
	public int EggTarget
	{
		get {
			return _targetEggNum; 
		}
	}	
	
	public int EnemyNum
	{
		get {
			// Counted by GameEngine on each read rather than kept here.
			return GameEngine.GetInstance().CubeEnemyNum();
		}
	}
	
	/// <summary>
	/// Counts cells whose base value is 96, 97 or 98 within row × colum. It is recounted on every
	/// read, so each call costs one pass over the board.
	/// </summary>
	public int CloudWallNum
	{
		get {
			int num = 0;
			for(int rr=0; rr<row; rr++)
			{
				for(int cc=0; cc<colum; cc++)
				{
					if(_stageData[rr, cc] == 96 || _stageData[rr, cc] == 97 || _stageData[rr, cc] == 98)
					{
						num++;
					}
				}
			}
			
			return num;
		}
	}
	
	/// <summary>
	/// Counts cells whose base value is 8 through 12. Unlike the stored counters it is derived from
	/// _stageData, so it reflects the grid as currently loaded.
	/// </summary>
	public int MushroomNum
	{
		get {
			int num = 0;
			for(int rr=0; rr<row; rr++)
			{
				for(int cc=0; cc<colum; cc++)
				{
					if(_stageData[rr, cc] == 8 || _stageData[rr, cc] == 9 || _stageData[rr, cc] == 10 || _stageData[rr, cc] == 11 || _stageData[rr, cc] == 12)
					{
						num++;
					}
				}
			}
			
			return num;
		}		
	}
	
	public int TargetMushroomNum
	{
		get {
			return _targetMushroomNum;
		}
	}
	
	public int TargetEnemyNum
	{
		get {
			return _targetEnemyNum;
		}
	}	
	
	public bool IsDiamondGather()
	{
		// Reads the gather types from GameEngine and returns true as soon as any of slots 1 to 4
		// has type 64.
		if(GameEngine.GetInstance().GetGatherType(1) == 64)
		{
			return true;
		}
		
		if(GameEngine.GetInstance().GetGatherType(2) == 64)
		{
			return true;
		}
		
		if(GameEngine.GetInstance().GetGatherType(3) == 64)
		{
			return true;
		}
		
		if(GameEngine.GetInstance().GetGatherType(4) == 64)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsDiamondForbiddenBirthInColum(int c)
	{
		return StageData.GetInstance().DiamondForbiddenBirthInColum(c);
	}
	
	public int DiamondNum
	{
		// Takes the first slot in order 1 to 4 whose gather type is 64 and returns its progress,
		// or 0 if no slot has that type. TargetDiamondNum uses the same order, so the two always
		// refer to the same slot.
		get {
			if(GetGatherType(1) == 64)
			{
				return _gatherNum1;
			}
			
			if(GetGatherType(2) == 64)
			{
				return _gatherNum2;
			}
			
			if(GetGatherType(3) == 64)
			{
				return _gatherNum3;
			}
			
			if(GetGatherType(4) == 64)
			{
				return _gatherNum4;
			}
			
			return 0;
		}		
	}
	
	public int TargetDiamondNum
	{
		get {
			if(GetGatherType(1) == 64)
			{
				return _gatherTarget1;
			}
			
			if(GetGatherType(2) == 64)
			{
				return _gatherTarget2;
			}
			
			if(GetGatherType(3) == 64)
			{
				return _gatherTarget3;
			}
			
			if(GetGatherType(4) == 64)
			{
				return _gatherTarget4;
			}
			
			return 0;
		}
	}	
	
	public float BossLifePercent
	{
		get {
			return _bossLifePercent;
		}
		set {
			_bossLifePercent = value;
		}
	}
	
	public int StageMode
	{
		get {
			return _stageMode;
		}
	}
	
	public int TargetMoves
	{
		get {
			return _stageOrigMoves;
		}
	}
	
	public int StageMoves
	{
		get{
			return _stageMoves;
		}		
		// Clamped at 0, so subtracting past the last move leaves 0 rather than a negative count.
		set {
			_stageMoves = value;
			if(_stageMoves < 0)
			{
				_stageMoves = 0;
			}
		}
	}
	
	public int FullScore
	{
		get {
			return _fullScore;
		}
	}
	
	public int TargetScore
	{
		get {
			return _targetScore;
		}
	}
	
	/// <summary>
	/// Must be called once per frame for the delayed lose check to run. The flag is cleared before
	/// CheckLoseDo runs, so each arming triggers at most one check, and GameLosePending is called
	/// only when that check returns true.
	/// </summary>
	public void Update()
	{
		if(checkLoseFlag)
		{
			checkLoseFrameIndex++;
			
			if(checkLoseFrameIndex > CHECK_LOSE_DELAY_FRAME)
			{
				checkLoseFlag = false;
				
				if(CheckLoseDo())
				{
					GameEngine.GetInstance().GameLosePending();
				}
			}
		}
	}
	
	/// <summary>
	/// Returns progress as a percentage. For the boss it is cubes against BossTarget. Otherwise
	/// each gather slot owns a share of 100 equal to its target over the sum of all targets, filled
	/// in proportion to its progress and capped at that share.
	/// </summary>
	public int CaculateScores()
	{
		int num = 0;
		
		float targetFillAmount1, targetFillAmount2, targetFillAmount3, targetFillAmount4;
		float fill1, fill2, fill3, fill4;
		
		// Sums over all four slots, whether enabled or not.
		int total = _gatherTarget1 + _gatherTarget2 + _gatherTarget3 + _gatherTarget4;
		int totalNum = _gatherNum1 + _gatherNum2 + _gatherNum3 + _gatherNum4;
		
		targetFillAmount1 = ((float)_gatherTarget1)/total;
		targetFillAmount2 = ((float)_gatherTarget2)/total;
		targetFillAmount3 = ((float)_gatherTarget3)/total;
		targetFillAmount4 = ((float)_gatherTarget4)/total;

		if(StageMode == StageManager.STAGE_MODE_BOSS)
		{
			// Integer division that truncates: 45 cubes against a BossTarget of 100 give 45. The
			// result is not capped, so 150 cubes give 150.
			num = _bossCubeNum * 100/ BossTarget;
			return num;
		}

		if(GatherTargetEnable(1) && _gatherTarget1 > 0)
		{
			if(_gatherNum1 >= _gatherTarget1)
			{
				fill1 = targetFillAmount1;
			}
			else
			{
				// Partial share. With targets 20 and 30 (total 50) the shares are 0.4 and 0.6; 10
				// of 20 collected gives 0.4 × 10 / 20 = 0.2.
				fill1 = targetFillAmount1 * 1.0f * _gatherNum1/_gatherTarget1;
			}			
		}
		else
		{
			fill1 = 0;
		}
		
		if(GatherTargetEnable(2) && _gatherTarget2 > 0)
		{
			if(_gatherNum2 >= _gatherTarget2)
			{
				fill2 = targetFillAmount2;
			}
			else
			{
				fill2 = targetFillAmount2 * 1.0f * _gatherNum2/_gatherTarget2;
			}			
		}
		else
		{
			fill2 = 0;
		}	
		
		if(GatherTargetEnable(3) && _gatherTarget3 > 0)
		{
			if(_gatherNum3 >= _gatherTarget3)
			{
				fill3 = targetFillAmount3;
			}
			else
			{
				fill3 = targetFillAmount3 * 1.0f * _gatherNum3/_gatherTarget3;
			}			
		}
		else
		{
			fill3 = 0;
		}
		
		if(GatherTargetEnable(4) && _gatherTarget4 > 0)
		{
			if(_gatherNum4 >= _gatherTarget4)
			{
				fill4 = targetFillAmount4;
			}
			else
			{
				fill4 = targetFillAmount4 * 1.0f * _gatherNum4/_gatherTarget4;
			}			
		}
		else
		{
			fill4 = 0;
		}
		
		//if match all taregts, amount check
		bool allMatchTarget = true;
		if(_gatherTarget1Enabel && GetGatherNum(1) < GetGatherTarget(1))
		{
			allMatchTarget = false;
		}
		
		if(_gatherTarget2Enabel && GetGatherNum(2) < GetGatherTarget(2))
		{
			allMatchTarget = false;
		}
		
		if(_gatherTarget3Enabel && GetGatherNum(3) < GetGatherTarget(3))
		{
			allMatchTarget = false;
		}
		
		if(_gatherTarget4Enabel && GetGatherNum(4) < GetGatherTarget(4))
		{
			allMatchTarget = false;
		}
		
		if(allMatchTarget)
		{
			// When every goal is met the raw ratio is returned and can pass 100: with targets 20
			// and 30, collecting 25 and 30 gives 55 × 100 / 50 = 110.
			return totalNum * 100/total;
		}
		
		// Otherwise the capped fills are summed. Collecting 10 of 20 and 30 of 30 gives (0.2 +
		// 0.6) × 100 = 80.
		return (int)((fill1 + fill2 + fill3 + fill4) * 100);
	}
	
	/// <summary>
	/// Sets three star bars from 0 to 1. The first fills as the goals are reached; the second and
	/// third fill only once every goal is met, as extra collection goes past the total. The
	/// thresholds tighten as UserManager's stage number grows.
	/// </summary>
	public void GetStarsFillAmount(out float f1, out float f2, out float f3)
	{
		float targetFillAmount1, targetFillAmount2, targetFillAmount3, targetFillAmount4;
		float fill1, fill2, fill3, fill4;
		
		int total = GetGatherTarget(1) + GetGatherTarget(2) + GetGatherTarget(3) + GetGatherTarget(4);
		int totalNum = GetGatherNum(1) + GetGatherNum(2) + GetGatherNum(3) + GetGatherNum(4);
		
		targetFillAmount1 = ((float)GetGatherTarget(1))/total;
		targetFillAmount2 = ((float)GetGatherTarget(2))/total;
		targetFillAmount3 = ((float)GetGatherTarget(3))/total;
		targetFillAmount4 = ((float)GetGatherTarget(4))/total;
		
		// Boss bands: f1 fills up to BossTarget, f2 from 1.0× to 1.3× it and f3 from 1.3× to 1.6×.
		// With a BossTarget of 100 and 115 cubes: f1 = 1, f2 = 15 / 30 = 0.5, f3 = 0.
		if(StageMode == StageManager.STAGE_MODE_BOSS)
		{
			if(_bossCubeNum >= BossTarget)
			{
				f1 = 1;
			}
			else
			{
				f1 = _bossCubeNum * 1.0f / BossTarget;
				f2 = f3 = 0;
				return;
			}
			
			if(_bossCubeNum >= BossTarget * 1.3f)
			{
				f2 = 1;
			}
			else
			{
				f1 = 1;
				f3 = 0;

				f2 = (_bossCubeNum - BossTarget)/(BossTarget * 0.3f);
				return;
			}
			
			if(_bossCubeNum >= BossTarget * 1.6f)
			{
				f3 = 1;
			}
			else
			{
				f1 = 1;
				f2 = 1;
				
				f3 = (_bossCubeNum - BossTarget * 1.3f)/(BossTarget * 0.3f);
				return;
			}
			
			return;
		}
		
		// These fills use the same share-times-progress rule as CaculateScores.
		if(GetGatherNum(1) >= GetGatherTarget(1))
		{
			fill1 = targetFillAmount1;
		}
		else
		{
			fill1 = targetFillAmount1 * 1.0f * GetGatherNum(1)/GetGatherTarget(1);
		}
		
		if(GetGatherNum(2) >= GetGatherTarget(2))
		{
			fill2 = targetFillAmount2;
		}
		else
		{
			fill2 = targetFillAmount2 * 1.0f * GetGatherNum(2)/GetGatherTarget(2);
		}
		
		if(GetGatherNum(3) >= GetGatherTarget(3))
		{
			fill3 = targetFillAmount3;
		}
		else
		{
			fill3 = targetFillAmount3 * 1.0f * GetGatherNum(3)/GetGatherTarget(3);
		}
		
		if(GetGatherNum(4) >= GetGatherTarget(4))
		{
			fill4 = targetFillAmount4;
		}
		else
		{
			fill4 = targetFillAmount4 * 1.0f * GetGatherNum(4)/GetGatherTarget(4);
		}

		//if match all taregts, amount check
		bool allMatchTarget = true;
		if(_gatherTarget1Enabel && GetGatherNum(1) < GetGatherTarget(1))
		{
			allMatchTarget = false;
		}
		
		if(_gatherTarget2Enabel && GetGatherNum(2) < GetGatherTarget(2))
		{
			allMatchTarget = false;
		}
		
		if(_gatherTarget3Enabel && GetGatherNum(3) < GetGatherTarget(3))
		{
			allMatchTarget = false;
		}
		
		if(_gatherTarget4Enabel && GetGatherNum(4) < GetGatherTarget(4))
		{
			allMatchTarget = false;
		}
		
		// The band is chosen from UserManager's stage, not from _currentStage. For each band f2
		// fills from the total to the first multiple and f3 up to the second: stages 6–20 use 1.2
		// and 1.4, 21–40 use 1.2 and 1.5, 41–60 use 1.3 and 1.6, 61–80 use 1.3 and 1.7, and later
		// stages use 1.4 and 1.8.
		if(UserManager.GetInstance().Stage <= 5)
		{
			// For the first five stages, meeting every goal fills all three stars at once; there
			// is no bonus band.
			if(allMatchTarget)
			{
				f1 = f2 = f3 = 1;
			}
			else
			{
				f1 = fill1 + fill2 + fill3 + fill4;
				f2 = f3 = 0;
			}			
		}
		else if(UserManager.GetInstance().Stage <= 20)
		{
			if(allMatchTarget)
			{
				f1 = 1;
				
				// Example with total 50 and 65 collected: 65 is above 60 (1.2 ×) but not above 70
				// (1.4 ×), so f2 = 1 and f3 = (65 − 60) / 10 = 0.5.
				if(totalNum > total * 1.4f)
				{
					f2 = f3 = 1;
				}
				else if(totalNum > total * 1.2f)
				{
					f2 = 1;
					
					f3 = (totalNum - total*1.2f)/(total*0.2f);
				}
				else
				{
					// Exactly meeting the total gives f2 = 0; it rises linearly to 1 at the first
					// multiple.
					f2 = (totalNum - total)*1.0f/(total*0.2f);
					f3 = 0;
				}

			}
			else
			{
				f1 = fill1 + fill2 + fill3 + fill4;
				f2 = f3 = 0;
			}
		}
		else if(UserManager.GetInstance().Stage <= 40)
		{
			if(allMatchTarget)
			{
				f1 = 1;
				
				if(totalNum > total * 1.5f)
				{
					f2 = f3 = 1;
				}
				else if(totalNum > total * 1.2f)
				{
					f2 = 1;
					
					f3 = (totalNum - total*1.2f)/(total*0.3f);
				}
				else
				{
					f2 = (totalNum - total)*1.0f/(total*0.2f);
					f3 = 0;
				}

			}
			else
			{
				f1 = fill1 + fill2 + fill3 + fill4;
				f2 = f3 = 0;
			}
		}
		else if(UserManager.GetInstance().Stage <= 60)
		{
			if(allMatchTarget)
			{
				f1 = 1;
				
				if(totalNum > total * 1.6f)
				{
					f2 = f3 = 1;
				}
				else if(totalNum > total * 1.3f)
				{
					f2 = 1;
					
					f3 = (totalNum - total*1.3f)/(total*0.3f);
				}
				else
				{
					f2 = (totalNum - total)*1.0f/(total*0.3f);
					f3 = 0;
				}

			}
			else
			{
				f1 = fill1 + fill2 + fill3 + fill4;
				f2 = f3 = 0;
			}
		}
		else if(UserManager.GetInstance().Stage <= 80)
		{
			if(allMatchTarget)
			{
				f1 = 1;
				
				if(totalNum > total * 1.7f)
				{
					f2 = f3 = 1;
				}
				else if(totalNum > total * 1.3f)
				{
					f2 = 1;
					
					f3 = (totalNum - total*1.3f)/(total*0.4f);
				}
				else
				{
					f2 = (totalNum - total)*1.0f/(total*0.3f);
					f3 = 0;
				}

			}
			else
			{
				f1 = fill1 + fill2 + fill3 + fill4;
				f2 = f3 = 0;
			}
		}
		else  // >80 levels
		{
			if(allMatchTarget)
			{
				f1 = 1;
				
				if(totalNum > total * 1.8f)
				{
					f2 = f3 = 1;
				}
				else if(totalNum > total * 1.4f)
				{
					f2 = 1;
					
					f3 = (totalNum - total*1.4f)/(total*0.4f);
				}
				else
				{
					f2 = (totalNum - total)*1.0f/(total*0.4f);
					f3 = 0;
				}

			}
			else
			{
				f1 = fill1 + fill2 + fill3 + fill4;
				f2 = f3 = 0;
			}
		}	
	}
	
	/// <summary>
	/// Saved best score for a stage; out-of-range or never-played stages give 0.
	/// </summary>
	public static int StageScore(int stage)
	{
		if(stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return 0;
		}
				
		int score = PlayerPrefs.GetInt(SCORE_RECORD_PREFIX + stage.ToString(), 0);

		return score;
	}
	
	/// <summary>
	/// Keeps only the best score: an equal or lower score is ignored. A new best is saved right
	/// away and then the leaderboard for that stage is rebuilt.
	/// </summary>
	public static void SetStageScore(int stage, int score)
	{
		if(stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return;
		}
		
		int score0 = PlayerPrefs.GetInt(SCORE_RECORD_PREFIX + stage.ToString(), 0);
		if(score0 >= score)
		{
			return;
		}
		
		PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + stage.ToString(), score);
		PlayerPrefs.Save();
		FacebookLeaderboardPannel.GetInstance().ConstructScoresLeaderBoard(stage);
	}

	/// <summary>
	/// The read value is capped at MapPanel.STAGE_NUM − 1. The setter only ever raises the saved
	/// value; each raise posts the new value to the leaderboard and uploads user data.
	/// </summary>
	public static int HighestStage
	{
		get {
			int stage = PlayerPrefs.GetInt(HIGHEST_STAGE_RECORD_PREFIX, 0);
			if(stage > MapPanel.STAGE_NUM - 1)
			{
				stage = MapPanel.STAGE_NUM - 1;
			}
			
			return stage;
		}
		set {
			int stage = PlayerPrefs.GetInt(HIGHEST_STAGE_RECORD_PREFIX, 0);
			if(stage < value)
			{
				PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, value);
				PlayerPrefs.Save();
				
				FacebookLeaderboardPannel.GetInstance().PostMyScoreToFacebook(value);
				DataServerManager.GetInstance().UploadUserData();
			}
		}
	}
	
	/// <summary>
	/// Out-of-range stages count as locked, and a missing key defaults to locked. Stage 1 is the
	/// exception: reading it unlocks it and saves that, so it is always playable.
	/// </summary>
	public static bool StageLocked(int stage)
	{
		if(stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return true;
		}

	
		int locked = PlayerPrefs.GetInt(LOCK_RECORD_PREFIX + stage.ToString(), 1);
		if(locked == 1 && stage == 1)
		{
			// Passing 1 skips the leaderboard notification in SetStageLocked, which fires only for
			// stages above 1.
			SetStageLocked(1, false);
			return false;
		}
		
		if(locked == 1)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Saves 1 for locked and 0 for unlocked. For any stage above 1 it first tells the leaderboard
	/// that the previous stage is finished, whatever value is passed.
	/// </summary>
	public static void SetStageLocked(int stage, bool locked)
	{
		if(stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return;
		}

		if(stage > 1)
		{
			FacebookLeaderboardPannel.GetInstance().NotifyStageFinished(stage - 1);
		}
		
		int locked0 = PlayerPrefs.GetInt(LOCK_RECORD_PREFIX + stage.ToString(), 1);

		PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + stage.ToString(), locked?1:0);
		PlayerPrefs.Save();		
	}
	
	/// <summary>
	/// Saved star count for a stage; 0 when out of range or never saved.
	/// </summary>
	public static int StageStars(int stage)
	{
		if(stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return 0;
		}
		
		int star = PlayerPrefs.GetInt(STAR_RECORD_PREFIX + stage.ToString(), 0);

		return star;
	}
	
	/// <summary>
	/// Like SetStageScore, it only raises the saved count, and it sends nothing to the leaderboard.
	/// </summary>
	public static void SetStageStars(int stage, int star)
	{
		if(stage < 1 || stage > MapPanel.STAGE_NUM)
		{
			return;
		}
		
		int star0 = PlayerPrefs.GetInt(STAR_RECORD_PREFIX + stage.ToString(), 0);
		if(star0 >= star)
		{
			return;
		}

		PlayerPrefs.SetInt(STAR_RECORD_PREFIX + stage.ToString(), star);
		PlayerPrefs.Save();
	}
	
	public bool IsFirst60StagesComplete()
	{
		// Any positive saved value counts as complete; the key is never cleared here.
		int locked = PlayerPrefs.GetInt(FIRST_60_STAGES_COMPLETE, 0);

		if(locked > 0)
		{
			return true;
		}		
		
		return false;
	}
	
	public void First60StagesComplete()
	{
		PlayerPrefs.SetInt(FIRST_60_STAGES_COMPLETE, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Lazy singleton. The first call runs the constructor, which loads stage 1 and reads from
	/// GameEngine and StageData, so both must be usable by then.
	/// </summary>
	public static StageManager GetInstance ()
	{
		if (_instance == null) {
			_instance = new StageManager ();
		}

		return _instance;
	}

	public bool IsFirstLaunch()
	{
		return firstLaunch == 1;
	}

	/// <summary>
	/// Updates both the field and the saved key, so IsFirstLaunch returns false both now and in
	/// later sessions.
	/// </summary>
	public void DisableFirstLaunch()
	{
		firstLaunch = 0;
		PlayerPrefs.SetInt(FIRST_LAUNCH_RECORD_PREFIX, firstLaunch);
		PlayerPrefs.Save();		
	}

	void CheckStages()
	{
	}
	
	/// <summary>
	/// Accepts zero or negative values, 1 through 7, and a fixed list of other values; anything
	/// else makes CheckStage log the slot as invalid.
	/// </summary>
	bool IsValidTarget(int target)
	{
		if(target <= 0)
		{
			return true;
		}

		if(target >= 1 && target <= 7)
		{
			return true;
		}
		
		if(target == 18 || target == 22 || target == 8 || target == 23 || target == 24 || target == 25 || target == 26 
			|| target == 32 || target == 33 || target == 38 || target == 64 || target == 606 || target == 663 || target == 666 
			|| target == 702 || target == 716 || target == 745 || target == 747 || target == 751 || target == 752 || target == 759 
			|| target == 763 || target == 765 || target == 769 || target == 773 || target == 786 || target == 787 || target == 879)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Loads the given level into the same fields the live game uses, replacing the current board
	/// and the size in GameEngine, then logs any mismatch between the level's goals and its
	/// contents. It only logs and never changes the data.
	/// </summary>
	void CheckStage(int level)
	{
		wallNum = StageData.GetInstance().GetStageData( level, ref _stageData, ref _stageDataArrow, ref _stageDataBorder, ref _stageDataColor, ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, out _stageMode, out _stageMoves, out _cubeTypeCount );
		
		_stageOrigMoves = _stageMoves;
		
		row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
		colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();
		
		GetStageParams();

		// Logs the level when cube type 3 is among its gather types.
		if(IsCubeTypeInGather(3))
		{
			Debug.Log("Stage " + level + " WRONG  cube 3-coins!");
		}
		
		// Logs a level that creates balls but has no ball gather goal.
		if(IsBirthBall() && !IsGatherBall() )
		{
			Debug.Log("Stage " + level + " will birth ball but NOT gather!");
		}
		
		if(IsGatherFoam())
		{
			// A foam goal larger than the foam placed on the board can never be met, so any slot
			// of type 666 is checked against that count.
			int foamNum = StageData.GetInstance().GetStageTargetFoam();
			if(StageData.GetInstance().GetGatherType(1) == 666 && foamNum < _gatherTarget1)
			{
				Debug.Log("Stage " + level + " foam number wrong!====" + "target=" + foamNum + " and gather=" + _gatherTarget1);
			}
			
			if(StageData.GetInstance().GetGatherType(2) == 666 && foamNum < _gatherTarget2)
			{
				Debug.Log("Stage " + level + " foam number wrong!====" + "target=" + foamNum + " and gather=" + _gatherTarget2);
			}
			
			if(StageData.GetInstance().GetGatherType(3) == 666 && foamNum < _gatherTarget3)
			{
				Debug.Log("Stage " + level + " foam number wrong!====" + "target=" + foamNum + " and gather=" + _gatherTarget3);
			}
			
			if(StageData.GetInstance().GetGatherType(4) == 666 && foamNum < _gatherTarget4)
			{
				Debug.Log("Stage " + level + " foam number wrong!====" + "target=" + foamNum + " and gather=" + _gatherTarget4);
			}			
		}
		
		if(IsGatherCandy() && !StageData.GetInstance().HaveCandyBox())
		{
			// Without a candy box each pot allows three candies, so 4 pots support a target of at
			// most 12; a slot of type 716 above that is logged.
			int candyPotNum = StageData.GetInstance().GetStageCandyPotNum();
			
			if(StageData.GetInstance().GetGatherType(1) == 716 && candyPotNum * 3 < _gatherTarget1)
			{
				Debug.Log("Stage " + level + " candy number wrong!====" + "target pot=" + candyPotNum + " and gather=" + _gatherTarget1);
			}
			
			if(StageData.GetInstance().GetGatherType(2) == 716 && candyPotNum * 3 < _gatherTarget2)
			{
				Debug.Log("Stage " + level + " candy number wrong!====" + "target pot=" + candyPotNum + " and gather=" + _gatherTarget2);
			}
			
			if(StageData.GetInstance().GetGatherType(3) == 716 && candyPotNum * 3 < _gatherTarget3)
			{
				Debug.Log("Stage " + level + " candy number wrong!====" + "target pot=" + candyPotNum + " and gather=" + _gatherTarget3);
			}
			
			if(StageData.GetInstance().GetGatherType(4) == 716 && candyPotNum * 3 < _gatherTarget4)
			{
				Debug.Log("Stage " + level + " candy number wrong!====" + "target pot=" + candyPotNum + " and gather=" + _gatherTarget4);
			}			
		}
		
		// The mud count limits the goal only when the level has neither washer nor soap.
		if(IsGatherMud() && !StageData.GetInstance().HaveWasher() && !StageData.GetInstance().HaveSoap())
		{
			int mudNum = StageData.GetInstance().GetStageTargetMud();
			
			if(StageData.GetInstance().GetGatherType(1) == 18 && mudNum < _gatherTarget1)
			{
				Debug.Log("Stage " + level + " mud number wrong!====" + "target=" + mudNum + " and gather=" + _gatherTarget1);
			}
			
			if(StageData.GetInstance().GetGatherType(2) == 18 && mudNum < _gatherTarget2)
			{
				Debug.Log("Stage " + level + " mud number wrong!====" + "target=" + mudNum + " and gather=" + _gatherTarget2);
			}
			
			if(StageData.GetInstance().GetGatherType(3) == 18 && mudNum < _gatherTarget3)
			{
				Debug.Log("Stage " + level + " mud number wrong!====" + "target=" + mudNum + " and gather=" + _gatherTarget3);
			}
			
			if(StageData.GetInstance().GetGatherType(4) == 18 && mudNum < _gatherTarget4)
			{
				Debug.Log("Stage " + level + " mud number wrong!====" + "target=" + mudNum + " and gather=" + _gatherTarget4);
			}			
		}
		
		// Bird levels log any slot whose gather type is 4.
		if(IsGatherBird())
		{
			if(StageData.GetInstance().GetGatherType(1) == 4)
			{
				Debug.Log("Stage " + level + " Egg & Cube4 wrong!====");
			}
			
			if(StageData.GetInstance().GetGatherType(2) == 4)
			{
				Debug.Log("Stage " + level + " Egg & Cube4 wrong!====");
			}
			
			if(StageData.GetInstance().GetGatherType(3) == 4)
			{
				Debug.Log("Stage " + level + " Egg & Cube4 wrong!====");
			}
			
			if(StageData.GetInstance().GetGatherType(4) == 4)
			{
				Debug.Log("Stage " + level + " Egg & Cube4 wrong!====");
			}
		}
		
		// Bird levels also log any slot whose extended gather type is 35.
		if(IsGatherBird())
		{
			if(StageData.GetInstance().GetGatherTypeEx(1) == 35)
			{
				Debug.Log("Stage " + level + " Egg Target wrong!====");
			}
			
			if(StageData.GetInstance().GetGatherTypeEx(2) == 35)
			{
				Debug.Log("Stage " + level + " Egg Target wrong!====");
			}
			
			if(StageData.GetInstance().GetGatherTypeEx(3) == 35)
			{
				Debug.Log("Stage " + level + " Egg Target wrong!====");
			}
			
			if(StageData.GetInstance().GetGatherTypeEx(4) == 35)
			{
				Debug.Log("Stage " + level + " Egg Target wrong!====");
			}
		}
		
		if(StageData.GetInstance().GetGatherTypeEx(1) != 6 
		   && StageData.GetInstance().GetGatherTypeEx(2) != 6
		   && StageData.GetInstance().GetGatherTypeEx(3) != 6
		   && StageData.GetInstance().GetGatherTypeEx(4) == 6)
		{
		}
		
		// Extended gather types below 6 must not exceed the level's cube type count: with 4 cube
		// types, a slot of type 5 is logged.
		if(StageData.GetInstance().GetGatherTypeEx(1) < 6 && StageData.GetInstance().GetGatherTypeEx(1) > CubeTypeCount)
		{
			Debug.Log("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
		}
		
		if(StageData.GetInstance().GetGatherTypeEx(2) < 6 && StageData.GetInstance().GetGatherTypeEx(2) > CubeTypeCount)
		{
			Debug.Log("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
		}
		
		if(StageData.GetInstance().GetGatherTypeEx(3) < 6 && StageData.GetInstance().GetGatherTypeEx(3) > CubeTypeCount)
		{
			Debug.Log("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
		}
		
		if(StageData.GetInstance().GetGatherTypeEx(4) < 6 && StageData.GetInstance().GetGatherTypeEx(4) > CubeTypeCount)
		{
			Debug.Log("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
		}
		
		// Each slot's extended type is then checked against the list in IsValidTarget.
		if(!IsValidTarget(StageData.GetInstance().GetGatherTypeEx(1)))
		{
			Debug.Log("Stage " + level + " target [1] is invalid _+_+_++_+__+");
		}
		
		if(!IsValidTarget(StageData.GetInstance().GetGatherTypeEx(2)))
		{
			Debug.Log("Stage " + level + " target [2] is invalid _+_+_++_+__+");
		}
		
		if(!IsValidTarget(StageData.GetInstance().GetGatherTypeEx(3)))
		{
			Debug.Log("Stage " + level + " target [3] is invalid _+_+_++_+__+");
		}
		
		if(!IsValidTarget(StageData.GetInstance().GetGatherTypeEx(4)))
		{
			Debug.Log("Stage " + level + " target [4] is invalid _+_+_++_+__+");
		}
	}
	
	public void WriteStageCNToFile()
	{
	}
	
	public void WriteStageDataSwitchCaseToFile()
	{
	}

	public void ConvertStages()
	{
	}
	
	
	public void ConvertStages2BitTo3Bit()
	{
	}
	
	public void ConvertStages8ColumTo9Colum()
	{
	}
}
