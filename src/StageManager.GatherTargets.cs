/*
 * Keeps stage progress records and the board state of the loaded stage. The progress methods write
 * lock, score and star entries to PlayerPrefs under a key made of a prefix plus a one-based stage
 * number, then save. GotoStage, GotoNextStage and ReInitStageData load a stage from the StageData
 * singleton into the _stageData grids, copy its row and column count into both this class and
 * GameEngine, and then call GetStageParams, which resets counters and reads the targets for the
 * stage mode. The Background* queries index that grid as (row, column) and return false, or -2,
 * for off-board coordinates. The gather methods add to counters and then run the victory and loss
 * checks.
 */
using System;
using UnityEngine;

public partial class StageManager
{
	/// <summary>
	/// Marks stages 1..t as cleared and unlocks stage t+1 with an empty record. Stages after t+1
	/// are not touched. Example: t = 3 gives stages 1–3 a score of 150 and 1 or 2 stars, and stage
	/// 4 is unlocked with a score of 0 and 0 stars.
	/// </summary>
	public void SyncToStageByFacebook(int t)
	{
		for(int i = 0; i < t; ++i)
		{
			PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 0);
			PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 150);
			// Unity's integer Random.Range excludes its upper bound, so each cleared stage gets 1
			// or 2 stars, never 3.
			PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), UnityEngine.Random.Range(1, 3));
		}
		
		PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (t + 1).ToString(), 0);
		PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (t + 1).ToString(), 0);
		PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (t + 1).ToString(), 0);
		
		// The highest-stage record holds the count of cleared stages, t, not the newly unlocked
		// stage t+1.
		PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, t);
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Like SyncToStageByFacebook, but stage t+1 is only unlocked: its score and star entries keep
	/// whatever they held before. It also clears the first-launch flag.
	/// </summary>
	public void SetToStageWithoutReset(int t)
	{
		for(int i = 0; i < t; ++i)
		{
			PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 0);
			PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 150);
			PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), UnityEngine.Random.Range(1, 3));
		}
		PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (t + 1).ToString(), 0);

		PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, t);
		
		PlayerPrefs.SetInt(FIRST_LAUNCH_RECORD_PREFIX, 0);
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Rebuilds the whole record table: stages 1..t are cleared, stage t+1 is unlocked and empty,
	/// and every later stage up to MapPanel.STAGE_NUM is locked and empty.
	/// </summary>
	public void SetToStage(int t)
	{
		for(int i = 0; i < t; ++i)
		{
			PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 0);
			PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 150);
			PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), UnityEngine.Random.Range(1, 3));
		}
		
		PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, t);
		
		// This loop also locks stage t+1. The unlock after the loop must therefore stay after it,
		// or stage t+1 would end up locked.
		for(int i = t; i < MapPanel.STAGE_NUM; ++i)
		{
			PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 1);
			PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 0);
			PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), 0);
		}
		PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (t + 1).ToString(), 0);
		
		PlayerPrefs.SetInt(FIRST_LAUNCH_RECORD_PREFIX, 0);
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Locks and empties every stage up to MapPanel.STAGE_NUM, sets the highest stage to 0 and sets
	/// the first-launch flag back to 1.
	/// </summary>
	public void ResetAllStages()
	{		
		for(int i = 0; i < MapPanel.STAGE_NUM; ++i)
		{			  
			PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 1);
			PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 0);
			PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), 0);
			PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, 0);
			
		}	 

		PlayerPrefs.SetInt(FIRST_LAUNCH_RECORD_PREFIX, 1);
		PlayerPrefs.Save();
	}

	
	/// <summary>
	/// Reloads stage s without writing UserManager's Stage, unlike GotoStage. GetStageParams reads
	/// that value in the colour-sequence branch, so it may still hold an earlier stage number.
	/// </summary>
	public void ReInitStageData(int s)
	{
		_currentStage = s;
		
        row = GameEngine.GetInstance().row;
        colum = GameEngine.GetInstance().colum;
		wallNum = StageData.GetInstance().GetStageData(_currentStage,ref _stageData,ref _stageDataArrow,ref _stageDataBorder,ref _stageDataColor,ref _stageDataVolution,ref _stageDataSand,ref _stageDataMud, out _stageMode,out _stageMoves,out _cubeTypeCount);
		// Keeps the move count as loaded, so later code can compare it with _stageMoves as moves
		// are used.
		_stageOrigMoves = _stageMoves;
      
        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();
            
        GetStageParams();
	}
	
	/// <summary>
	/// Counts whole columns from the left edge in which every cell is a wall, gate or hole
	/// according to BackgroundWallSingle. It stops at the first column that has any other cell.
	/// Example: columns 0 and 1 are all wall and column 2 has a playable cell, so the result is 2.
	/// An all-wall board returns colum.
	/// </summary>
	public int GetLeftGap()
	{	
		int n = 0;
		
		for(int j = 0; j < GameEngine.GetInstance().colum; j++)
		{	
			for(int i = 0; i < GameEngine.GetInstance().row; i++)
			{
				if(!BackgroundWallSingle(i,j)) 
				{
					return n;
				}
			}
			
			n++;
		}
		
		return n;
	}
	
	/// <summary>
	/// Counts from the right edge, but with BackgroundWallSingleEx, which accepts only C_WALL. A
	/// column made of gates or holes therefore ends the right-hand count, even though it would
	/// count as a gap on the left.
	/// </summary>
	public int GetRightGap()
	{	
		int n = 0;
		
		for(int j = GameEngine.GetInstance().colum-1; j >= 0; j--)
		{	
			for(int i = 0; i < GameEngine.GetInstance().row; i++)
			{
				if(!BackgroundWallSingleEx(i,j)) 
				{
					return n;
				}
			}
			
			n++;
		}
		
		return n;
	}
	
	/// <summary>
	/// Scans rows from row-1 downward, so "top" means the highest row index. It uses the same wall,
	/// gate and hole test as GetLeftGap.
	/// </summary>
	public int GetTopGap()
	{	
		int n = 0;
		
		for(int i = GameEngine.GetInstance().row-1; i >= 0; i--)
		{	
			for(int j = 0; j < GameEngine.GetInstance().colum; j++)
			{
				if(!BackgroundWallSingle(i,j)) 
				{
					return n;
				}
			}
			
			n++;
		}
		
		return n;
	}
	
	/// <summary>
	/// Scans from row 0 upward and stops at the first row that has any cell which is not a wall,
	/// gate or hole.
	/// </summary>
	public int GetBottomGap()
	{	
		int n = 0;
		
		for(int i = 0; i < GameEngine.GetInstance().row; i++)
		{
			for(int j = 0; j < GameEngine.GetInstance().colum; j++)
			{
				if(!BackgroundWallSingle(i,j)) 
				{
					return n;
				}
			}
			
			n++;
		}
		
		return n;
	}
	
	public int GetActuralColumNum()
	{
		return StageData.GetInstance().GetActuralColumNum();
	}
	
	public int GetActuralRowNum()
	{
		return StageData.GetInstance().GetActuralRowNum();
	}
	
	/// <summary>
	/// Unlike ReInitStageData, this also writes the stage number to UserManager before loading, so
	/// the stage-41 check in GetStageParams sees the new stage.
	/// </summary>
	public void GotoStage(int stage)
	{
        row = GameEngine.GetInstance().row;
        colum = GameEngine.GetInstance().colum;
		_currentStage = stage;
        UserManager.GetInstance().Stage = _currentStage;

        wallNum = StageData.GetInstance().GetStageData(_currentStage,ref _stageData,ref _stageDataArrow,ref _stageDataBorder,ref _stageDataColor,ref _stageDataVolution,ref _stageDataSand,ref _stageDataMud, out _stageMode,out _stageMoves,out _cubeTypeCount);
		_stageOrigMoves = _stageMoves;

        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();
        GetStageParams();
	}
	
	/// <summary>
	/// Loads _currentStage + 1 in the same way as GotoStage. No upper limit is checked here, so the
	/// stage count is bounded only by what StageData accepts.
	/// </summary>
	public void GotoNextStage()
	{
		_currentStage++;
        row = GameEngine.GetInstance().row;
        colum = GameEngine.GetInstance().colum;
        UserManager.GetInstance().Stage = _currentStage;
		
  	    wallNum = StageData.GetInstance().GetStageData(_currentStage,ref _stageData,ref _stageDataArrow,ref _stageDataBorder,ref _stageDataColor,ref _stageDataVolution,ref  _stageDataSand,ref _stageDataMud, out _stageMode,out _stageMoves,out _cubeTypeCount);
		_stageOrigMoves = _stageMoves;
        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();
        GetStageParams();
	}
	
	public int GetToppestRow()
	{
		return StageData.GetInstance().GetToppestRow();
	}
	
	public int GetBottomRow()
	{
		return StageData.GetInstance().GetBottomRow();
	}

    public int GetBottomRow(int colIndex)
    {
        return StageData.GetInstance().GetBottomRow(colIndex);
    }
	
	public int GetCaseTarget()
	{
		return StageData.GetInstance().GetStageCaseTarget();
	}

    /// <summary>
    /// True when any of the four gather slots in StageData holds type 65. More than one slot may
    /// match.
    /// </summary>
    public bool IsGatherPig()
    {
        if (StageData.GetInstance().GetGatherType(1) == 65)
        {
            return true;
        }
        if (StageData.GetInstance().GetGatherType(2) == 65)
        {
            return true;
        }
        if (StageData.GetInstance().GetGatherType(3) == 65)
        {
            return true;
        }
        if (StageData.GetInstance().GetGatherType(4) == 65)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Must run after the stage data is loaded, because it reads _stageMode and the StageData
	/// targets of the current stage. The target and full scores are read for every mode. Each mode
	/// branch then resets its progress counter and reads its target. Modes with no case keep only
	/// the score values.
	/// </summary>
	public void GetStageParams()
	{
		StageData.GetInstance().GetStageTargetScore(out _targetScore,out _fullScore);

		switch(_stageMode)
		{
		case STAGE_MODE_SCORE:
			// Repeats the score lookup done just above, so score mode ends with the same values.
			StageData.GetInstance().GetStageTargetScore(out _targetScore,out _fullScore);
			break;
		case STAGE_MODE_GATHER:
			_gatherNum1 = 0;
			_gatherNum2 = 0;
			_gatherNum3 = 0;
			_gatherNum4 = 0;
			
			StageData.GetInstance().GetStageGatherTarget(out _gatherTarget1,out _gatherTarget2,out _gatherTarget3,out _gatherTarget4);
			// A gather slot is enabled only when its target is greater than zero. A target of 0 or
			// less disables it.
			if(_gatherTarget1 > 0)
			{
				_gatherTarget1Enabel = true;
			}
			else
			{
				_gatherTarget1Enabel = false;
			}
			
			if(_gatherTarget2 > 0)
			{
				_gatherTarget2Enabel = true;
			}
			else
			{
				_gatherTarget2Enabel = false;
			}
			
			if(_gatherTarget3 > 0)
			{
				_gatherTarget3Enabel = true;
			}
			else
			{
				_gatherTarget3Enabel = false;
			}
			
			if(_gatherTarget4 > 0)
			{
				_gatherTarget4Enabel = true;
			}
			else
			{
				_gatherTarget4Enabel = false;
			}
			
			// Gather stages also read enemy and rescue targets and reset the rescue counter, so
			// those objectives can run alongside the four gather slots.
			_targetEnemyNum = StageData.GetInstance().GetEnemyTarget();
			_rescueNum = 0;
			_targetRescueNum = StageData.GetInstance().GetRescueTarget(out _rescueCredit1,out _rescueCredit2,out _rescueCredit3,out _rescueCredit4);
			
            if (IsGatherPig())
            {
                // The four slots are checked in order and each match overwrites _targetPigNum. If
                // several slots hold type 65, the target of the last one wins.
                if (StageData.GetInstance().GetGatherType(1) == 65)
                {
                    _pigNum = 0;
                    _targetPigNum = GetGatherTarget(1);
                }

                if (StageData.GetInstance().GetGatherType(2) == 65)
                {
                    _pigNum = 0;
                    _targetPigNum = GetGatherTarget(2);
                }

                if (StageData.GetInstance().GetGatherType(3) == 65)
                {
                    _pigNum = 0;
                    _targetPigNum = GetGatherTarget(3);
                }

                if (StageData.GetInstance().GetGatherType(4) == 65)
                {
                    _pigNum = 0;
                    _targetPigNum = GetGatherTarget(4);
                }
            }

			break;

		case STAGE_MODE_BOSS:
			_bossCubeNum = 0;
			_bossTarget = StageData.GetInstance().GetBossTarget();

			// Three boss cube types are read. BossCubeEnable treats a type outside 1–7 as an
			// inactive slot.
			_bossCubeType1 = StageData.GetInstance().GetBossCubeType(1);
			_bossCubeType2 = StageData.GetInstance().GetBossCubeType(2);
			_bossCubeType3 = StageData.GetInstance().GetBossCubeType(3);
			break;
		case STAGE_MODE_DIAMOND:
		{
			_diamondNum = 0;
			_targetDiamondNum = StageData.GetInstance().GetDiamondTarget();	
		}
			break;
		case STAGE_MODE_MUSHROOM:
		{
			// Mushroom and enemy modes read a target but reset no counter here.
			_targetMushroomNum = StageData.GetInstance().GetMushroomTarget();
		}
			break;
		case STAGE_MODE_ENEMY:
		{
			_targetEnemyNum = StageData.GetInstance().GetEnemyTarget();
		}
			break;	
		case STAGE_MODE_EGG:
		{
			_eggNum = 0;
			_targetEggNum = StageData.GetInstance().GetEggTarget();
		}
			break;	
		case STAGE_MODE_FLOWER:
		{
			_flowerNum = 0;
			_targetFlowerNum =StageData.GetInstance().GetFlowerTarget();
		}
			break;		
		case STAGE_MODE_PIG:
		{
			_pigNum = 0;
			_targetPigNum = StageData.GetInstance().GetPigTarget();
		}
			break;		
		case STAGE_MODE_RESCUE:
		// Both rescue modes share one setup: the counter is reset, and the total target plus four
		// credit values come from StageData.
		case STAGE_MODE_RESCUE_FROM_MUD:
		{	
			_rescueNum = 0;
			_targetRescueNum = StageData.GetInstance().GetRescueTarget(out _rescueCredit1,out _rescueCredit2,out _rescueCredit3,out _rescueCredit4);
		}
			break;
		case STAGE_MODE_COLOR_SQE:
			_colorSeqCount = 0;
			// Fresh arrays are made on each call, so a stage reload never keeps an earlier
			// sequence.
			_colorSeq = new int[MAX_COLOR_SEQ_COUNT];
			_colorSeqCubeType = new int[MAX_COLOR_SEQ_COUNT];
			_targetColorSeqCount = StageData.GetInstance().GetColorSeq();
			
			// generate random sequence of color
			for (int i = 0; i < MAX_COLOR_SEQ_COUNT; ++i) {
				// The upper bound is exclusive, so types run from 1 to _cubeTypeCount. Example:
				// with 5 cube types, each entry is 1, 2, 3, 4 or 5.
				_colorSeqCubeType[i] = UnityEngine.Random.Range(1, _cubeTypeCount+1);
			}
			// Stage 41 gets a fixed start of 3, 2, 1 after the random fill. This needs
			// MAX_COLOR_SEQ_COUNT to be at least 3.
			if (UserManager.GetInstance ().Stage == 41) {
				_colorSeqCubeType[0] = 3;
				_colorSeqCubeType[1] = 2;
				_colorSeqCubeType[2] = 1;
			}
			break;
		}
	}
	
	/// <summary>
	/// Checks the gather types from GameEngine, not from StageData as the IsGather* methods do. It
	/// is true if any of the four slots matches.
	/// </summary>
	public bool IsCubeTypeInGather(int cType)
	{
		if(cType == GameEngine.GetInstance().GetGatherType(1))
		{
			return true;
		}
		
		if(cType == GameEngine.GetInstance().GetGatherType(2))
		{
			return true;
		}
		
		if(cType == GameEngine.GetInstance().GetGatherType(3))
		{
			return true;
		}
		
		if(cType == GameEngine.GetInstance().GetGatherType(4))
		{
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Compares against all three boss slots without checking BossCubeEnable.
	/// </summary>
	public bool IsCubeTypeForBoss(int cType)
	{
		if(cType == _bossCubeType1)
		{
			return true;
		}
		
		if(cType == _bossCubeType2)
		{
			return true;
		}
		
		if(cType == _bossCubeType3)
		{
			return true;
		}
		
		return false;
	}
	
	public string GetBossLifeString()
	{
		// The remaining boss life is clamped at zero. Example: with BossTarget 30, 12 cubes give
		// "18/30" and 35 cubes give "0/30".
		int dt = BossTarget - _bossCubeNum;
		
		if(dt < 0) dt = 0;
		
		return dt.ToString() + "/" + BossTarget;
	}
	
	/// <summary>
	/// Returns 100 before any hit and 0 once the target is reached. In between it is the integer
	/// percentage of life left, never below 1. Example: target 30 and 12 cubes give 1800/30 = 60.
	/// Target 300 and 299 cubes give 100/300 = 0, which is raised to 1. The early returns also
	/// avoid a division by zero when BossTarget is 0.
	/// </summary>
	public int GetBossLifePercent()
	{
		if( _bossCubeNum <= 0 )
		{
			return 100;
		}
		
		if(_bossCubeNum >= BossTarget)
		{
			return 0;
		}
		
		int num = (BossTarget - _bossCubeNum) * 100 / BossTarget;
		
		if(num <= 0) num = 1;
		
		return num;
	}
	
	public int GetBossCubeNum()
	{
		return _bossCubeNum;
	}
	
	public int GetBossTarget()
	{
		return BossTarget;
	}
	
	/// <summary>
	/// A boss slot counts as enabled only when its cube type is in 1–7. An index other than 1, 2 or
	/// 3 returns false.
	/// </summary>
	public bool BossCubeEnable(int index)
	{
		switch(index)
		{
		case 1:
			if(_bossCubeType1 >= 1 && _bossCubeType1 <= 7)
			{
				return true;
			}
			break;
		case 2:
			if(_bossCubeType2 >= 1 && _bossCubeType2 <= 7)
			{
				return true;
			}
			break;
		case 3:
			if(_bossCubeType3 >= 1 && _bossCubeType3 <= 7)
			{
				return true;
			}
			break;
		}
		
		return false;
	}
	
	/// <summary>
	/// Any index other than 1 or 2, including 0 or a negative number, returns the third slot.
	/// </summary>
	public int GetBossCubeType(int index)
	{
		if(index == 1)
		{
			return _bossCubeType1;
		}
		else if(index == 2)
		{
			return _bossCubeType2;
		}
		else
		{
			return _bossCubeType3;
		}
	}
	
	public int WallBlockNum
	{
		// Always returns 0, whatever the board holds.
		get 
		{
			return 0;
		}		
	}

	public int CurrentStage
	{
		get
		{
			return _currentStage;
		}
	}

    /// <summary>
    /// Every Background* query takes x as the row index and y as the column index, checked against
    /// the row and colum fields. Off-board coordinates return false instead of throwing.
    /// </summary>
    public bool BackgroundSun(int x, int y)
    {
        if (x < 0 || x >= row)
        {
            return false;
        }

        if (y < 0 || y >= colum)
        {
            return false;
        }

        return _stageData[x, y] == GameCube.C_SUN;        
    }

	public bool BackgroundKey(int x,int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_KEY; 		
	}

	public bool BackgroundKeyCloudChain1(int x, int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_KEY_CLOUD_CHAIN_1; 
	}

	public bool BackgroundKeyCloudChain2(int x, int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_KEY_CLOUD_CHAIN_2; 
	}

	public bool BackgroundKeyCloudChain3(int x, int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_KEY_CLOUD_CHAIN_3; 
	}

    /// <summary>
    /// Matches C_WALL only. It ignores gates and holes, unlike BackgroundWallSingle.
    /// </summary>
    public bool BackgroundWallSingleEx(int x, int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}

		return _stageData[x,y] == GameCube.C_WALL;
	}
	
	/// <summary>
	/// A cell for which BackgroundHoleAll is true counts as wall before the grid is read. Otherwise
	/// only C_WALL and C_GATE match.
	/// </summary>
	public bool BackgroundWallSingle(int x,int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		if(this.BackgroundHoleAll(x,y))
		{
			return true;
		}
		
		return _stageData[x,y] == GameCube.C_WALL || _stageData[x,y] == GameCube.C_GATE;
	}
	
	/// <summary>
	/// Uses the same hole and wall/gate test as BackgroundWallSingle, plus C_SUN and a fixed list
	/// of further numeric cell codes.
	/// </summary>
	public bool BackgroundWallNoBg(int x,int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		if(BackgroundHoleAll(x,y))
		{
			return true;
		}
		
		return _stageData[x,y] == GameCube.C_WALL || _stageData[x,y] == GameCube.C_GATE || (_stageData[x,y] == 934) 
				                                              || (_stageData[x,y] == 935) || (_stageData[x,y] == 936) 
				                                              || (_stageData[x,y] == 937) || (_stageData[x,y] == GameCube.C_SUN) 
				                                              || (_stageData[x,y] == 60) || (_stageData[x,y] == 61) 
				                                              || (_stageData[x,y] == 62) || (_stageData[x,y] == 63) 
				                                              || (_stageData[x,y] == 87) || (_stageData[x,y] == 88) || (_stageData[x,y] == 89) 
				                                              || (_stageData[x,y] == 746) || (_stageData[x,y] == 764) || (_stageData[x,y] == 951)
				                                              || (_stageData[x,y] == 952) || (_stageData[x,y] == 953) || (_stageData[x,y] == 954)
				                                              || (_stageData[x,y] == 963) || (_stageData[x,y] == 964) || (_stageData[x,y] == 965);
	}
	
	/// <summary>
	/// Matches only C_WALL and C_SUN. Unlike the two methods above, holes and gates do not count.
	/// </summary>
	public bool BackgroundBlockWall(int x,int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_WALL || _stageData[x,y] == GameCube.C_SUN;
	}
	
	
	
	/// <summary>
	/// Matches the five named mushroom codes and every code from 39 through 58, which is 20 more
	/// values.
	/// </summary>
	public bool BackgroundMushroomAll(int x,int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		if(_stageData[x,y] == GameCube.C_MUSHROOM_1 || _stageData[x,y] == GameCube.C_MUSHROOM_2 
		   || _stageData[x,y] == GameCube.C_MUSHROOM_3 || _stageData[x,y] == GameCube.C_MUSHROOM_4
		   || _stageData[x,y] == GameCube.C_MUSHROOM_5
		   || _stageData[x,y] == 39 || _stageData[x,y] == 40
		   || _stageData[x,y] == 41 || _stageData[x,y] == 42
		   || _stageData[x,y] == 43 || _stageData[x,y] == 44
		   || _stageData[x,y] == 45 || _stageData[x,y] == 46
		   || _stageData[x,y] == 47 || _stageData[x,y] == 48
		   || _stageData[x,y] == 49 || _stageData[x,y] == 50
		   || _stageData[x,y] == 51 || _stageData[x,y] == 52
		   || _stageData[x,y] == 53 || _stageData[x,y] == 54
		   || _stageData[x,y] == 55 || _stageData[x,y] == 56
		   || _stageData[x,y] == 57 || _stageData[x,y] == 58)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Off-board coordinates return -2 instead of a cell code. On the board, the raw stored value
	/// is returned.
	/// </summary>
	public int GetBackgroundBlockType(int x, int y)
	{
		if(x < 0 || x >= row)
		{
			return -2;
		}
		
		if(y < 0 || y >= colum)
		{
			return -2;
		}
		
		return _stageData[x,y];
	}
	
	public bool BackgroundMushroom1(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_MUSHROOM_1;
	}
	
	/// <summary>
	/// Overwrites the grid cell, so every later Background* query sees the new mushroom code.
	/// Off-board coordinates are ignored without any error. The same holds for the other
	/// SetBackgroundMushroom methods.
	/// </summary>
	public void SetBackgroundMushroom1(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return;
		}
		
		if(y < 0 || y >= colum)
		{
			return;
		}
		
		_stageData[x,y] = GameCube.C_MUSHROOM_1;
	}
	
	public bool BackgroundMushroom2(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_MUSHROOM_2;
	}	
	
	public void SetBackgroundMushroom2(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return;
		}
		
		if(y < 0 || y >= colum)
		{
			return;
		}
		
		_stageData[x,y] = GameCube.C_MUSHROOM_2;
	}
	
	public bool BackgroundMushroom3(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_MUSHROOM_3;
	}	
	
	public void SetBackgroundMushroom3(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return;
		}
		
		if(y < 0 || y >= colum)
		{
			return;
		}
		
		_stageData[x,y] = GameCube.C_MUSHROOM_3;
	}
	
	public bool BackgroundMushroom4(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_MUSHROOM_4;
	}	
	
	public void SetBackgroundMushroom4(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return;
		}
		
		if(y < 0 || y >= colum)
		{
			return;
		}
		
		_stageData[x,y] = GameCube.C_MUSHROOM_4;
	}
	
	public bool BackgroundMushroom5(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_MUSHROOM_5;
	}	
	
	public void SetBackgroundMushroom5(int x , int y)
	{
		if(x < 0 || x >= row)
		{
			return;
		}
		
		if(y < 0 || y >= colum)
		{
			return;
		}
		
		_stageData[x,y] = GameCube.C_MUSHROOM_5;
	}
	
	/// <summary>
	/// True only for a C_GOLD_STONE cell on the board.
	/// </summary>
	public bool BackgroundBlockGold(int x,int y)
	{
		if(x < 0 || x >= row)
		{
			return false;
		}
		
		if(y < 0 || y >= colum)
		{
			return false;
		}
		
		return _stageData[x,y] == GameCube.C_GOLD_STONE;	
	}
	
	/// <summary>
	/// Adds N to every slot whose engine gather type equals type, and plays that slot's banner
	/// effect. If two slots share a type, both are credited.
	/// </summary>
	public void AddGatherTypeN(int type,int N)
	{
		if(type == GameEngine.GetInstance().GetGatherType(1))
		{
			_gatherNum1 += N;
			GameTopBannerView.GetInstance().ShowGatherEffect(1);
		}
		
		if(type == GameEngine.GetInstance().GetGatherType(2))
		{
			_gatherNum2 += N;
			GameTopBannerView.GetInstance().ShowGatherEffect(2);
		}
		
		if(type == GameEngine.GetInstance().GetGatherType(3))
		{
			_gatherNum3 += N;
			GameTopBannerView.GetInstance().ShowGatherEffect(3);
		}
		
		if(type == GameEngine.GetInstance().GetGatherType(4))
		{
			_gatherNum4 += N;
			GameTopBannerView.GetInstance().ShowGatherEffect(4);
		}
		
		// Victory is checked before loss, so an update that meets the targets wins even if
		// CheckLose would also return true. The banner refresh runs after either result.
		if(CheckVictory())
		{
			GameEngine.GetInstance().GameVictoryPending();
		}
		else if(CheckLose())
		{
			GameEngine.GetInstance().GameLosePending();
		}		
		
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}
	/// <summary>
	/// Adds one per matching slot and plays no banner effect, unlike AddGatherTypeN.
	/// </summary>
	public void AddGatherType(int type)
	{
		// Type 879 changes no counter. It only refreshes the banner and checks for victory, with
		// no loss check, and the refresh comes before the check on this path.
		if(type == 879)
		{
			GameTopBannerView.GetInstance().UpdateTargetObj();
			if(CheckVictory())
			{
				GameEngine.GetInstance().GameVictoryPending();
			}
			return;
		}
				
		if(type == GameEngine.GetInstance().GetGatherType(1))
		{
			_gatherNum1++;
		}
		
		if(type == GameEngine.GetInstance().GetGatherType(2))
		{
			_gatherNum2++;
		}
		
		if(type == GameEngine.GetInstance().GetGatherType(3))
		{
			_gatherNum3++;
		}
		
		if(type == GameEngine.GetInstance().GetGatherType(4))
		{
			_gatherNum4++;
		}
		
		if(CheckVictory())
		{
			GameEngine.GetInstance().GameVictoryPending();
		}
		else if(CheckLose())
		{
			GameEngine.GetInstance().GameLosePending();
		}
		
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}
	
	/// <summary>
	/// Like every IsGather* method below, this reads the four slots from StageData and returns true
	/// on the first slot that holds the type.
	/// </summary>
	public bool IsGatherChain()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_CHAIN )
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_CHAIN)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_CHAIN)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_CHAIN)
		{
			return true;
		}

		return false;
	}
	
	public bool IsGatherMud()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_MUD)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_MUD)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_MUD)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_MUD)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsGatherSand()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_SAND)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_SAND)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_SAND)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_SAND)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// True if any slot holds either cage type, single or couple. All four slots are checked for
	/// the single cage before any slot is checked for the couple.
	/// </summary>
	public bool IsGatherTrapped()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_CAGE_SINGLE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_CAGE_SINGLE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_CAGE_SINGLE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_CAGE_SINGLE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_CAGE_COUPLE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_CAGE_COUPLE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_CAGE_COUPLE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_CAGE_COUPLE)
		{
			return true;
		}
		
		return false;
	}

    /// <summary>
    /// Compares each slot with the literal cube type 6.
    /// </summary>
    public bool IsGatherCube6()
    {
        if (StageData.GetInstance().GetGatherType(1) == 6)
        {
            return true;
        }

        if (StageData.GetInstance().GetGatherType(2) == 6)
        {
            return true;
        }

        if (StageData.GetInstance().GetGatherType(3) == 6)
        {
            return true;
        }

        if (StageData.GetInstance().GetGatherType(4) == 6)
        {
            return true;
        }

        return false;
    }

    public bool IsGatherFlower()
    {
        if (StageData.GetInstance().GetGatherType(1) == GameCube.C_FLOWER)
        {
            return true;
        }

        if (StageData.GetInstance().GetGatherType(2) == GameCube.C_FLOWER)
        {
            return true;
        }

        if (StageData.GetInstance().GetGatherType(3) == GameCube.C_FLOWER)
        {
            return true;
        }

        if (StageData.GetInstance().GetGatherType(4) == GameCube.C_FLOWER)
        {
            return true;
        }

        return false;

    }

	/// <summary>
	/// Each slot matches any of the three ice-heart codes.
	/// </summary>
	public bool IsGatherIceHeart()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_ICE_HEART || StageData.GetInstance().GetGatherType(1) == GameCube.C_ICE_HEART_2 || StageData.GetInstance().GetGatherType(1) == GameCube.C_ICE_HEART_3)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_ICE_HEART || StageData.GetInstance().GetGatherType(2) == GameCube.C_ICE_HEART_2 || StageData.GetInstance().GetGatherType(2) == GameCube.C_ICE_HEART_3)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_ICE_HEART || StageData.GetInstance().GetGatherType(3) == GameCube.C_ICE_HEART_2 || StageData.GetInstance().GetGatherType(3) == GameCube.C_ICE_HEART_3)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_ICE_HEART || StageData.GetInstance().GetGatherType(4) == GameCube.C_ICE_HEART_2 || StageData.GetInstance().GetGatherType(4) == GameCube.C_ICE_HEART_3)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsGatherMusk()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_MUSK)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_MUSK)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_MUSK)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_MUSK)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsGatherEnemy()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_ENEMY)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_ENEMY)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_ENEMY)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_ENEMY)
		{
			return true;
		}
		
		return false;
	}
	   
	public bool IsGatherUFO()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_UFO)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_UFO)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_UFO)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_UFO)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsGatherHat()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_HAT)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_HAT)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_HAT)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_HAT)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsGatherBowling()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_BOWLING)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_BOWLING)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_BOWLING)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_BOWLING)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsGatherPan()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_PAN)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_PAN)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_PAN)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_PAN)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsGatherBear()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_BEAR)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_BEAR)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_BEAR)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_BEAR)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Compares each slot with the literal code 759.
	/// </summary>
	public bool IsGatherWindmill()
	{
		if(StageData.GetInstance().GetGatherType(1) == 759)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == 759)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == 759)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == 759)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Tests C_PIGGY, a named constant, while IsGatherPig tests the literal 65.
	/// </summary>
	public bool IsGatherPiggy()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_PIGGY)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_PIGGY)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_PIGGY)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_PIGGY)
		{
			return true;
		}
		
		return false;
	}

	public bool IsGatherSpreadIce()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_SPREAD_ICE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_SPREAD_ICE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_SPREAD_ICE)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_SPREAD_ICE)
		{
			return true;
		}
		
		return false;
	}

	public bool IsGatherSuperBlock()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_SUPERBLOCK)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_SUPERBLOCK)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_SUPERBLOCK)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_SUPERBLOCK)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// True when any gather slot in StageData holds C_BOMB_5.
	/// </summary>
	public bool IsGatherBomb5()
	{
		if(StageData.GetInstance().GetGatherType(1) == GameCube.C_BOMB_5)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(2) == GameCube.C_BOMB_5)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(3) == GameCube.C_BOMB_5)
		{
			return true;
		}
		
		if(StageData.GetInstance().GetGatherType(4) == GameCube.C_BOMB_5)
		{
			return true;
		}
		
		return false;
	}
}
