/*
 * Answers stage-goal and board-cell questions for StageManager, reading goal slots from the
 * StageData singleton and live counts from the GameEngine singleton. Gather goals live in four
 * numbered slots, 1 to 4. The IsGather checkers scan these slots, and GetGatherTarget and
 * GetGatherNum turn each slot's type into a target and a progress count that IsVictory and
 * CheckVictory compare slot by slot. Board predicates and setters read or write the shared
 * _stageData grid, bounded by row and colum. Losing takes two steps: CheckLose only raises
 * checkLoseFlag (exposed by IsPendingCheckLose) when moves run out, and CheckLoseDo returns true
 * for the same condition once no splash, flying power or cube movement is under way.
 */
using UnityEngine;


public partial class StageManager
{
	//There are our gather type checkers
	public bool IsGatherEggy()
	{
		// Slots 1 to 4 are read in order and the first match returns true, so the same goal type
		// in several slots is still a single true. Each branch fetches the StageData singleton
		// again, so nothing is cached between calls.
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.EGGY) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.EGGY) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.EGGY) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.EGGY) {
			return true;
		}
		return false;
	}

	public bool IsGatherMushroom()
	{
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.MUSHROOM) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.MUSHROOM) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.MUSHROOM) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.MUSHROOM) {
			return true;
		}
		return false;
	}

	public bool IsGatherFoam()
	{
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.FOAM) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.FOAM) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.FOAM) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.FOAM) {
			return true;
		}
		return false;
	}

	public bool IsGatherFoamFix()
	{
		// FOAMFIX is tested on its own: a FOAM slot does not make this return true, and
		// IsGatherFoam likewise ignores FOAMFIX slots.
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.FOAMFIX) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.FOAMFIX) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.FOAMFIX) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.FOAMFIX) {
			return true;
		}
		return false;
	}

	public bool IsGatherBird()
	{
		// Any of the four bird types in any slot counts. A stage whose slot 2 holds BIRD3 returns
		// true here, even though GetGatherBirtStartType looks only for BIRD1.
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.BIRD1 || StageData.GetInstance ().GetGatherType (1) == ItemType.BIRD2 || StageData.GetInstance ().GetGatherType (1) == ItemType.BIRD3 || StageData.GetInstance ().GetGatherType (1) == ItemType.BIRD4) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.BIRD1 || StageData.GetInstance ().GetGatherType (2) == ItemType.BIRD2 || StageData.GetInstance ().GetGatherType (2) == ItemType.BIRD3 || StageData.GetInstance ().GetGatherType (2) == ItemType.BIRD4) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.BIRD1 || StageData.GetInstance ().GetGatherType (3) == ItemType.BIRD2 || StageData.GetInstance ().GetGatherType (3) == ItemType.BIRD3 || StageData.GetInstance ().GetGatherType (3) == ItemType.BIRD4) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.BIRD1 || StageData.GetInstance ().GetGatherType (4) == ItemType.BIRD2 || StageData.GetInstance ().GetGatherType (4) == ItemType.BIRD3 || StageData.GetInstance ().GetGatherType (4) == ItemType.BIRD4) {
			return true;
		}
		return false;
	}

	public bool IsGatherCandy()
	{
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.RACE_GATHER_CANDY) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.RACE_GATHER_CANDY) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.RACE_GATHER_CANDY) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.RACE_GATHER_CANDY) {
			return true;
		}
		return false;
	}

	public bool IsGatherDriftingBottle()
	{
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.DRIFTING_BOTTLE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.DRIFTING_BOTTLE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.DRIFTING_BOTTLE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.DRIFTING_BOTTLE) {
			return true;
		}
		return false;
	}

	public bool IsGatherTwoLight()
	{
		// Matches a slot holding COCONUTGHOST, using the same first-match scan over slots 1 to 4.
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.COCONUTGHOST) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.COCONUTGHOST) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.COCONUTGHOST) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.COCONUTGHOST) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The birth flags and rates from here through GetBirthDartsRate forward straight to StageData,
	/// so each call returns whatever StageData holds at that moment.
	/// </summary>
	public bool IsBirthBall()
	{
		return StageData.GetInstance ().IsBirthBall ();
	}

	public bool IsBirthSailBoat()
	{
		return StageData.GetInstance ().IsBirthSailBoat ();
	}

	public int GetBirthSailBoatRate()
	{
		return StageData.GetInstance ().GetBirthSailBoatRate ();
	}

	public bool IsBirthDarts()
	{
		return StageData.GetInstance ().IsBirthDarts ();
	}

	public int GetBirthDartsRate()
	{
		return StageData.GetInstance ().GetBirthDartsRate ();
	}

	public bool IsGatherBall()
	{
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.BALL) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.BALL) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.BALL) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.BALL) {
			return true;
		}
		
		return false;
	}

	public bool IsGatherCase()
	{
		// For CASE slots, GetGatherTarget reads the target from GetStageCaseNum. GetGatherNum has
		// no CASE branch, so CASE progress comes from the per-slot _gatherNum fields.
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.CASE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.CASE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.CASE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.CASE) {
			return true;
		}
		return false;
	}
	
	public bool IsGather5Power()
	{
		// Same slot scan for POWER_5; the condition is split across lines, but each branch still
		// compares exactly one slot.
		if (StageData.GetInstance().GetGatherType(1) == ItemType.POWER_5) {
			return true;
		} else if (StageData.GetInstance()
			.GetGatherType(2) == ItemType.POWER_5) {
			return true;
		} else if (StageData.GetInstance()
			.GetGatherType(3) == ItemType.POWER_5) {
			return true;
		} else if (StageData.GetInstance()
			.GetGatherType(4) == ItemType.POWER_5) {
			return true;
		}
		return false;
	}

	public bool IsGatherRescue()
	{
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.SAND_RESCUE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.SAND_RESCUE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.SAND_RESCUE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.SAND_RESCUE) {
			return true;
		}
		return false;
	}

	public bool IsGatherRescueInMud()
	{
		// MUD_RESCUE and SAND_RESCUE are separate goal types with separate checkers, and a slot
		// holding one does not satisfy the other.
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.MUD_RESCUE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.MUD_RESCUE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.MUD_RESCUE) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.MUD_RESCUE) {
			return true;
		}
		return false;
	}

	public bool IsGatherDiamond()
	{
		if (StageData.GetInstance ().GetGatherType (1) == ItemType.DIAMOND) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (2) == ItemType.DIAMOND) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (3) == ItemType.DIAMOND) {
			return true;
		} else if (StageData.GetInstance ().GetGatherType (4) == ItemType.DIAMOND) {
			return true;
		}
		return false;
	}

	public bool CubeTypeInGather(int cType)
	{
		// Only type codes no greater than JELLO_CUBE can match. A larger code returns false before
		// any slot is read, even when a slot holds that same value.
		if (cType > ItemType.JELLO_CUBE){
			return false;
		}

		if (cType == StageData.GetInstance ().GetGatherType (1)) {
			return true;
		} else if (cType == StageData.GetInstance ().GetGatherType (2)) {
			return true;
		} else if (cType == StageData.GetInstance ().GetGatherType (3)) {
			return true;
		} else if (cType == StageData.GetInstance().GetGatherType(4)) {
			return true;
		}
		return false;
	}

	public int GetGatherTarget(int ii)
	{
		// Targets for the types listed here come from live stage or engine data rather than from
		// the stored per-slot targets. Only types with no branch fall back to _gatherTarget1 to
		// _gatherTarget4.
		if (GetGatherType(ii) == ItemType.BLOCK_ICE) {
			// GetGatherNum returns 0 for ice, so the victory check 0 < target passes only when
			// this spread-ice count is 0 or below.
			return GameEngine.GetInstance().CubeSpreadIceNum();
		} else if (GetGatherType(ii) == ItemType.GOLD) {
			// Gold compares the count of golden cells from GetGatherNum against StageData's jewel
			// number; for example, 7 golden cells against a target of 10 is not yet met.
			return StageData.GetInstance().GetStageJewelsNum();
		} else if (GetGatherType(ii) == ItemType.FLOWERS) {
			return StageData.GetInstance().GetFlowerTarget();
		} else if (GetGatherType(ii) == ItemType.MUSK || GetGatherType(ii) == ItemType.MUSK_FAST || 
                    GetGatherType(ii) == ItemType.MUSK_CLOCKWISE || GetGatherType(ii) == ItemType.MUSK_ANTICLOCK) {
			return StageData.GetInstance ().GetMuskTarget ();
		} else if (GetGatherType(ii) == ItemType.CHAIN) {
			return StageData.GetInstance().GetChainedTarget ();
		} else if (GetGatherType(ii) == ItemType.CHAIN_LOCK) {
			return StageData.GetInstance().GetChainLockTarget ();
		} else if (GetGatherType(ii) == ItemType.BLACK_HOLE) {
			return StageData.GetInstance().GetBlackHoleTarget ();
		} else if (GetGatherType(ii) == ItemType.CASE) {
			return StageData.GetInstance().GetStageCaseNum ();
		} else if (GetGatherType(ii) == ItemType.SAND) {
            return StageData.GetInstance().GetTargetSand();
		} else if (GetGatherType(ii) == ItemType.MUSHROOM) {
            return StageData.GetInstance().GetMushroomTarget();
        } else if (GetGatherType(ii) == ItemType.CLOUD_WALL) {
            return StageData.GetInstance().GetCloudWallTarget();
        } else if( GetGatherType(ii) == ItemType.BACKGROUND_BLOCK_ENEMY_3 || 
			GetGatherType(ii) == ItemType.BACKGROUND_BLOCK_ENEMY_2 ||
			GetGatherType(ii) == ItemType.BACKGROUND_BLOCK_ENEMY_1) {
			return TargetEnemyNum;
		} else {
			// A slot number outside 1 to 4 gives a target of 0, which any non-negative progress
			// already meets.
			if (ii == 1) {
				return _gatherTarget1;
			} else if (ii == 2) {
				return _gatherTarget2;
			} else if (ii == 3) {
				return _gatherTarget3;
			} else if (ii == 4) {
				return _gatherTarget4;
			}
			return 0;
		}
	}

	public int GetCurrentFlowerNum()
	{
		return GameEngine.GetInstance().GetFlowerNum ();
	}

    /// <summary>
    /// Counts cells of _stageDataSand holding SAND_CLEAN or SAND_SPREAD across row by colum.
    /// GetGatherNum subtracts this count from the sand target, so a target of 20 with 5 such cells
    /// gives progress 15.
    /// </summary>
    public int GetCurrentSandNum()
    {
        int num = 0;
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                if (_stageDataSand[i, j] == ItemType.SAND_CLEAN || _stageDataSand[i, j] == ItemType.SAND_SPREAD)
                {
                    num++;
                }
            }
        }
        return num;
    }

	public int GetCurrentMuskNum() {
		return GameEngine.GetInstance().GetMuskNum();
	}

	public int GetCurrentChainedNum() {
		return GameEngine.GetInstance().GetChainedNum();
	}

    public int GetCurrentMushroomNum()
    {
        return GameEngine.GetInstance().GetMushroomNum();
    }

	public int GetCurrentFoamNum()
	{
		return GameEngine.GetInstance().GetFoamNum();
	}

	public int GetCurrentFoamFixNum()
	{
		return GameEngine.GetInstance().GetFoamFixNum();
	}

    public int GetCurrentCloudWallNum()
    {
        return GameEngine.GetInstance().GetCloudWallNum();
    }
	
	/// <summary>
	/// Returns false only while gather bullets are still flying and the slot's goal is
	/// TRAPPED_FRUIT. With a flying-bullet count of 0 or less, every slot, including a
	/// trapped-fruit one, reports true.
	/// </summary>
	public bool NeedUpdateTargetObjs(int ii)
	{
		if (GameEngine.GetInstance().FlyingGatherBulletSpriteNum <= 0) {
			return true;
		} else if (GetGatherType(ii) == ItemType.TRAPPED_FRUIT) {
			return false;
		}
		return true;
	}

	public int GetGatherNum(int ii)
	{
		// Progress is derived per goal type. For most counted types it is the target minus what
		// GameEngine or the board still reports, so progress reaches the target once that reported
		// count reaches 0.
		if (GetGatherType(ii) == ItemType.BLOCK_ICE) {
			return 0;
		} else if (GetGatherType(ii) == ItemType.GOLD) {
			// Gold progress is the number of BACKGROUND_GOLDEN cells in _stageData. Its bounds
			// come from StageData.GetStageRow and GameEngine's colum, not from this class's row
			// and colum.
			int num = 0;
			for (int i = 0; i < StageData.GetInstance().GetStageRow(); i++) {
				for (int j = 0; j < GameEngine.GetInstance().colum; j++) {
					if (_stageData [i, j] == ItemType.BACKGROUND_GOLDEN) {
						num++;
					}
				}
			}
			return num;
		} else if (GetGatherType(ii) == ItemType.FLOWERS) {
			// Example: a flower target of 12 with 4 reported by GetCurrentFlowerNum gives progress
			// 8, below 12. Only a reported count of 0 or less meets the target.
			return StageData.GetInstance().GetFlowerTarget() - GetCurrentFlowerNum();
		} else if (GetGatherType(ii) == ItemType.MUSK || GetGatherType(ii) == ItemType.MUSK_FAST ||
                    GetGatherType(ii) == ItemType.MUSK_CLOCKWISE || GetGatherType(ii) == ItemType.MUSK_ANTICLOCK) {
			return StageData.GetInstance ().GetMuskTarget () - GetCurrentMuskNum();
		} else if (GetGatherType(ii) == ItemType.CHAIN) {
			return StageData.GetInstance().GetChainedTarget () - GetCurrentChainedNum();
		} else if (GetGatherType(ii) == ItemType.CHAIN_LOCK) {
			// The chain-lock count is read straight from GameEngine, with no local wrapper as the
			// other counts have.
			return StageData.GetInstance().GetChainLockTarget () - GameEngine.GetInstance().GetCurrentChainLockNum();
		} else if (GetGatherType(ii) == ItemType.SAND) {
            return StageData.GetInstance().GetTargetSand() - GetCurrentSandNum();
		} else if (GetGatherType(ii) == ItemType.MUSHROOM) {
            return StageData.GetInstance().GetMushroomTarget() - GetCurrentMushroomNum();
        } else if (GetGatherType(ii) == ItemType.CLOUD_WALL) {
            return StageData.GetInstance().GetCloudWallTarget() - GetCurrentCloudWallNum();
        } else if (GetGatherType(ii) == ItemType.BLACK_HOLE) {
			return StageData.GetInstance().GetBlackHoleTarget () - GameEngine.GetInstance().GetCurrentHoleNum();
		} else if( GetGatherType(ii) == ItemType.BACKGROUND_BLOCK_ENEMY_3 || 
		          GetGatherType(ii) == ItemType.BACKGROUND_BLOCK_ENEMY_2 ||
		          GetGatherType(ii) == ItemType.BACKGROUND_BLOCK_ENEMY_1) {
			// Enemy progress is TargetEnemyNum minus EnemyNum, so the enemy goal is met once
			// EnemyNum falls to 0 or below.
			return TargetEnemyNum - EnemyNum;
		} else {
			// Types without a derived count, such as CASE, use the stored _gatherNum field for the
			// slot; a slot number outside 1 to 4 gives 0.
			if (ii == 1) {
				return _gatherNum1;
			}
			else if (ii == 2) {
				return _gatherNum2;
			}
			else if (ii == 3) {
				return _gatherNum3;
			}
			else if (ii == 4) {
				return _gatherNum4;
			}
			return 0;
		}
	}

	/// <summary>
	/// The target getters from here through GetStageKeyNum forward straight to StageData and hold
	/// no state of their own.
	/// </summary>
	public int GetTargetMud()
	{
		return StageData.GetInstance().GetStageTargetMud ();
	}

	public int GetTargetFoam()
	{
		return StageData.GetInstance().GetStageTargetFoam ();
	}

	public int GetTargetFoamFix()
	{
		return StageData.GetInstance().GetStageTargetFoamFix ();
	}
	
	public int GetStageKeyNum()
	{
		return StageData.GetInstance().GetStageKeyNum();
	}

	public int GetMudNum()
	{
		// Counts every _stageData cell over row by colum whose code is a plain mud level, one of
		// the listed mushroom-mud constants, or one of the raw numbers 46 to 58 and 66 to 85. Each
		// cell counts once, however many terms it could match. BackgroundMudAll is narrower and
		// accepts only the four plain mud levels.
		int num = 0;
		for (int i = 0; i < row; i++) {
			
			for (int j = 0; j < colum; j++) {
				if (_stageData [i, j] == ItemType.BACKGROUND_MUD_1 ||
					_stageData [i, j] == ItemType.BACKGROUND_MUD_2 ||
					_stageData [i, j] == ItemType.BACKGROUND_MUD_3 ||
					_stageData [i, j] == ItemType.BACKGROUND_MUD_4 ||
					_stageData [i, j] == ItemType.BACKGROUND_BLANK_MUSHROOM_1_MUD_1 ||
					_stageData [i, j] == ItemType.BACKGROUND_BLANK_MUSHROOM_1_MUD_2 ||
					_stageData [i, j] == ItemType.BACKGROUND_BLANK_MUSHROOM_1_MUD_3 ||
					_stageData [i, j] == ItemType.BACKGROUND_BLANK_MUSHROOM_1_MUD_4 ||
					_stageData [i, j] == ItemType.BACKGROUND_BLANK_MUSHROOM_2_MUD_1 ||
					_stageData [i, j] == ItemType.BACKGROUND_BLANK_MUSHROOM_2_MUD_2 ||
					_stageData [i, j] == ItemType.BACKGROUND_BLANK_MUSHROOM_2_MUD_3 ||
					_stageData [i, j] == 46 ||
					_stageData [i, j] == 47 ||
					_stageData [i, j] == 48 ||
					_stageData [i, j] == 49 ||
					_stageData [i, j] == 50 ||
					_stageData [i, j] == 51 ||
					_stageData [i, j] == 52 ||
					_stageData [i, j] == 53 ||
					_stageData [i, j] == 54 ||
					_stageData [i, j] == 55 ||
					_stageData [i, j] == 56 ||
					_stageData [i, j] == 57 ||
					_stageData [i, j] == 58 ||
					_stageData [i, j] == 66 ||
					_stageData [i, j] == 67 ||
					_stageData [i, j] == 68 ||
					_stageData [i, j] == 69 ||
					_stageData [i, j] == 70 ||
					_stageData [i, j] == 71 ||
					_stageData [i, j] == 72 ||
					_stageData [i, j] == 73 ||
					_stageData [i, j] == 74 ||
					_stageData [i, j] == 75 ||
					_stageData [i, j] == 76 ||
					_stageData [i, j] == 77 ||
					_stageData [i, j] == 78 ||
					_stageData [i, j] == 79 ||
					_stageData [i, j] == 80 ||
					_stageData [i, j] == 81 ||
					_stageData [i, j] == 82 ||
					_stageData [i, j] == 83 ||
					_stageData [i, j] == 84 ||
					_stageData [i, j] == 85) {
					num++;
				}
			}
		}
		return num;
	}


	public bool BackgroundMudAll(int x, int y)
	{
		// x is checked against row and y against colum before indexing, so callers can probe
		// off-board neighbours and get false instead of an index exception. Every cell predicate
		// and setter in this file uses the same guard.
		if( x < 0 || x >= row ) {
			return false;
		}

		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_MUD_1 || 
				_stageData[x, y] == ItemType.BACKGROUND_MUD_2 ||
				_stageData[x, y] == ItemType.BACKGROUND_MUD_3 ||
				_stageData[x, y] == ItemType.BACKGROUND_MUD_4;
	}

	/// <summary>
	/// Each level-specific mud check and setter pairs with the level it names. The setters
	/// overwrite whatever code the cell held, including non-mud codes, and silently ignore
	/// off-board coordinates.
	/// </summary>
	public bool BackgroundMud1(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}

		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_MUD_1;
	}

	public bool BackgroundMud2(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_MUD_2;
	}

	public bool BackgroundMud3(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_MUD_3;
	}

	public bool BackgroundMud4(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_MUD_4;
	}
	public void SetBackgroundMud1(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_MUD_1;
	}

	public void SetBackgroundMud2(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_MUD_2;
	}

	public void SetBackgroundMud3(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_MUD_3;
	}

	public void SetBackgroundMud4(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_MUD_4;
	}

	
	/// <summary>
	/// Returns -1 when no slot holds any bird type. Otherwise the lowest slot holding BIRD1 yields
	/// GetGatherTypeEx for that slot; if the bird slots hold only BIRD2 to BIRD4, the result is
	/// still -1.
	/// </summary>
	public int GetGatherBirtStartType()
	{
		if(!IsGatherBird ()){
			return -1;
		}

		if(StageData.GetInstance ().GetGatherType (1) == ItemType.BIRD1){
			return StageData.GetInstance().GetGatherTypeEx(1);
		}else if(StageData.GetInstance ().GetGatherType (2) == ItemType.BIRD1){
			return StageData.GetInstance().GetGatherTypeEx(2);
		}else if(StageData.GetInstance ().GetGatherType (3) == ItemType.BIRD1){
			return StageData.GetInstance().GetGatherTypeEx(3);
		}else if(StageData.GetInstance ().GetGatherType (4) == ItemType.BIRD1){
			return StageData.GetInstance().GetGatherTypeEx(4);
		}
		return -1;
	}

	/// <summary>
	/// The slot index passes straight to StageData, so the valid range is whatever StageData
	/// accepts; the methods here call it only with 1 to 4.
	/// </summary>
	public int GetGatherType(int i)
	{
		return StageData.GetInstance ().GetGatherType (i);
	}

	//There are are our background checkers
	public bool BackgroundGolden(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_GOLDEN;
	}

	/// <summary>
	/// An out-of-range coordinate returns before both the write and the AddGatherType call, so GOLD
	/// is registered only when a cell actually turns golden.
	/// </summary>
	public void SetBackgroundGold(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}

		_stageData[x, y] = ItemType.BACKGROUND_GOLDEN;

		AddGatherType(ItemType.GOLD);
	}

	/// <summary>
	/// Reports the flag that CheckLose raises when moves run out; nothing in this file clears it.
	/// </summary>
	public bool IsPendingCheckLose() {
		return checkLoseFlag;
	}

	/// <summary>
	/// Guards run in order, and any busy state (a splash, flying power, moving cubes, a gather or
	/// trap bullet in flight, or game time not playing) returns false without touching the flag.
	/// The loss is therefore only flagged on a quiet board.
	/// </summary>
	public bool CheckLose()
	{
		bool loggon = false;
		if (GameEngine.GetInstance ().Splashing) {
			if (loggon) {
				Debug.Log ("CheckLose    Splashing   return");
			}
			return false;
		}
		if (GameEngine.GetInstance().HavePowerFlying())
		{
			if (loggon)
			{
				Debug.Log("CheckLose    Splashing   HavePowerFlying");
			}
			return false;
		}
		
		if (GameEngine.GetInstance().HaveMovingCubesExBug())
		{
			if (loggon)
			{
				Debug.Log("CheckLose    Splashing   HaveMovingCubesExBug");
			}
			return false;
		}

		if (GameEngine.GetInstance().HaveGatherBulletFlying())
		{
			if (loggon)
			{
				Debug.Log("CheckLose    Splashing   HaveGatherBulletFlying");
			}
			return false;
		}

		if (GameEngine.GetInstance ().TrapBulletFlying) {
			return false;
		}


		if (!GameEngine.GetInstance ().GameTimePlaying ()) {
			if (loggon) {
				Debug.Log ("CheckLose    Splashing   GameTimePlaying");
			}
			return false;
		}

		// When both the current and the original move counts are negative, the flag is never
		// raised here.
		if( _stageMoves < 0  && _stageOrigMoves < 0) {
			
			if (loggon) {
				Debug.Log ("CheckLose    Splashing   _stageOrigMoves<0");
			}
			
			
			return false;
		}
		// Out of moves: raise checkLoseFlag and reset checkLoseFrameIndex to 0. The method still
		// returns false, as every path here does, leaving the outcome to CheckLoseDo and to
		// readers of IsPendingCheckLose.
		if (_stageMoves <= 0) {
			checkLoseFlag = true;
			checkLoseFrameIndex = 0;
			return false;
		}
		if (loggon) {
			Debug.Log ("CheckLose       _stageMoves>0");
		}

		return false;

	}

	/// <summary>
	/// True only when no splash, flying power or moving cubes remain, game time is playing and
	/// _stageMoves is 0 or below. It tests HaveMovingCubes rather than HaveMovingCubesExBug, does
	/// not wait for gather or trap bullets, and leaves checkLoseFlag unchanged.
	/// </summary>
	public bool CheckLoseDo()
	{
		bool loggon = false;
		if (GameEngine.GetInstance ().Splashing) {
			if (loggon) {
				Debug.Log ("CheckLoseDo    Splashing");
			}
			return false;
		}
		
		if (GameEngine.GetInstance().HavePowerFlying())
		{
			if (loggon)
			{
				Debug.Log("CheckLoseDo    HavePowerFlying");
			}
			return false;
		}


		if (GameEngine.GetInstance().HaveMovingCubes())
		{
			if (loggon)
			{
				Debug.Log("CheckLoseDo    HavePowerFlying");
			}
			return false;
		}
		
		if (!GameEngine.GetInstance().GameTimePlaying())
		{
			if (loggon)
			{
				Debug.Log("CheckLoseDo    HavePowerFlying");
			}
			return false;
		}


		if ( _stageMoves <= 0 ) {

			if (loggon) {
				Debug.Log ("CheckLoseDo    TRUE");
			}


			return true;
		}



		return false;
	}

	/// <summary>
	/// A slot takes part only when its _gatherTargetNEnabel flag is set, and each enabled slot
	/// needs progress at least equal to its target. With no slot enabled the result is true.
	/// Example: slot 1 at 5 of 5 and slot 2 at 3 of 4 returns false at slot 2.
	/// </summary>
	public bool IsVictory() {
		if (_gatherTarget1Enabel) {
			if (GetGatherNum(1) < GetGatherTarget(1)) {
				return false;
			}
		}

		if (_gatherTarget2Enabel) {
			if (GetGatherNum(2) < GetGatherTarget(2)) {
				return false;
			}
		}

		if (_gatherTarget3Enabel) {
			if (GetGatherNum(3) < GetGatherTarget(3)) {
				return false;
			}
		}

		if (_gatherTarget4Enabel) {
			if (GetGatherNum(4) < GetGatherTarget(4)) {
				return false;
			}
		}

		return true;
	}
	
	public bool CheckVictory()
	{
		// No victory is reported while a splash is in progress, whatever the mode.
		if (GameEngine.GetInstance().Splashing) {
			return false;
		}

		switch (_stageMode) {
		case StageManager.STAGE_MODE_BOSS:
			// Boss stages win once _bossCubeNum reaches BossTarget, for example 10 of 10. Falling
			// short breaks out of the switch to the final false.
			if (_bossCubeNum >= BossTarget) {
				return true;
			}
			break;
		// Mode 3 applies the same per-slot rule as IsVictory. Any mode other than boss and 3 never
		// wins here.
		case 3:
			if (_gatherTarget1Enabel) {
				if (GetGatherNum(1) < GetGatherTarget(1)) {
					return false;
				}
			}
			
			if (_gatherTarget2Enabel) {
				if (GetGatherNum(2) < GetGatherTarget(2)) {
					return false;
				}
			}
			
			if (_gatherTarget3Enabel) {
				if (GetGatherNum(3) < GetGatherTarget(3)) {
					return false;
				}
			}
			
			if (_gatherTarget4Enabel) {
				if (GetGatherNum(4) < GetGatherTarget(4)) {
					return false;
				}
			}

			return true;
		default:
			break;
		}
		return false;
		
	}

	//There are our background setters
	public void SetBackgroundBlank(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_BLANK;

		// After the cell is cleared, the top banner's target display is refreshed so that it
		// follows the board. An off-board call skips both the write and the refresh.
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}

	/// <summary>
	/// Matches any of the five chain levels, while each single-level chain check below matches
	/// exactly one.
	/// </summary>
	public bool BackgroundBlockChainAll(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_1 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_2 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_3 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_4 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_5;
	}

	/// <summary>
	/// Three codes count as blank here: BACKGROUND_BLANK, BACKGROUND_BLANK_NO_CUBE and
	/// BACKGROUND_BLANK_TRAPPED_FRUIT. A trapped-fruit cell is therefore both blank here and
	/// matched by BackgroundBlockBlankTrappedFruit.
	/// </summary>
	public bool BackgroundBlockBlank(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK || _stageData[x, y] == ItemType.BACKGROUND_BLANK_NO_CUBE
			|| _stageData[x, y] == ItemType.BACKGROUND_BLANK_TRAPPED_FRUIT;
	}

	public bool BackgroundBlockBlankTrappedFruit(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_TRAPPED_FRUIT;
	}

	/// <summary>
	/// The in-mud trapped-fruit code is distinct and is not treated as blank by
	/// BackgroundBlockBlank.
	/// </summary>
	public bool BackgroundBlockTrappedInMudFruit(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_TRAPPED_INMUD_FRUIT;
	}

	public bool BackgroundBlockBlankNoCube(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_NO_CUBE;
	}

	public bool BackgroundBlockChain1(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_1;
	}

	/// <summary>
	/// Chain setters write one exact level and skip off-board coordinates without notice. Unlike
	/// SetBackgroundBlank, they do not refresh the banner.
	/// </summary>
	public void SetBackgroundChain1(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_BLOCK_CHAIN_1;
	}

	public bool BackgroundBlockChain2(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_2;
	}
	
	public void SetBackgroundChain2(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_BLOCK_CHAIN_2;
	}

	public bool BackgroundBlockChain3(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_3;
	}

	public void SetBackgroundChain3(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_BLOCK_CHAIN_3;
	}

	public bool BackgroundBlockChain4(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_4;
	}

	public void SetBackgroundChain4(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_BLOCK_CHAIN_4;
	}

	public bool BackgroundBlockChain5(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_CHAIN_5;
	}

	public void SetBackgroundChain5(int x, int y)
	{
		if (x < 0 || x >= row) {
			return;
		}
		
		if (y < 0 || y >= colum) {
			return;
		}
		_stageData[x, y] = ItemType.BACKGROUND_BLOCK_CHAIN_5;
	}

	public bool BackgroundBlockEnemy3(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_ENEMY_3;
	}

	public bool BackgroundBlockEnemy2(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_ENEMY_2;
	}

	public bool BackgroundBlockEnemy1(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_ENEMY_1;
	}

	/// <summary>
	/// Accepts fifteen codes: three enemy levels in each of the plain, mud, dark mud, mud ice and
	/// dark mud ice forms. The per-level enemy checks above match only the plain forms.
	/// </summary>
	public bool BackgroundBlockEnemyAll(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_ENEMY_1 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_ENEMY_2 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_ENEMY_3 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_MUD_ENEMY_1 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_MUD_ENEMY_2 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_MUD_ENEMY_3 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_DARK_MUD_ENEMY_1 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_DARK_MUD_ENEMY_2 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_DARK_MUD_ENEMY_3 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_MUD_ICE_ENEMY_1 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_MUD_ICE_ENEMY_2 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_MUD_ICE_ENEMY_3 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_DARK_MUD_ICE_ENEMY_1 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_DARK_MUD_ICE_ENEMY_2 ||
				_stageData[x, y] == ItemType.BACKGROUND_BLOCK_DARK_MUD_ICE_ENEMY_3;
	}

	/// <summary>
	/// Each no-cube mud check matches one exact level and is separate from the plain mud codes
	/// tested by BackgroundMudAll.
	/// </summary>
	public bool BackgroundBlankNoCubeMud1(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_NC_MUD_1;
	}

	public bool BackgroundBlankNoCubeMud2(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_NC_MUD_2;
	}

	public bool BackgroundBlankNoCubeMud3(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_NC_MUD_3;
	}

	public bool BackgroundBlankNoCubeMud4(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_NC_MUD_4;
	}

	/// <summary>
	/// The fruit bug, bug chain and bug mud cells use their own codes, and each check here matches
	/// exactly one of them.
	/// </summary>
	public bool BackgroundBlankFruitBug(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_FRUIT_BUG;
	}

	public bool BackgroundBugChain1(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BUG_CHAIN_1;
	}

	public bool BackgroundBugChain2(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BUG_CHAIN_2;
	}

	public bool BackgroundBugChain3(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BUG_CHAIN_3;
	}

	public bool BackgroundBugChain4(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BUG_CHAIN_4;
	}

	public bool BackgroundBugChain5(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BUG_CHAIN_5;
	}

	public bool BackgroundBugMud1(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_BUG_MUD_1;
	}

	public bool BackgroundBugMud2(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_BUG_MUD_2;
	}

	public bool BackgroundBugMud3(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_BUG_MUD_3;
	}

	public bool BackgroundBugMud4(int x, int y)
	{
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_BUG_MUD_4;
	}

	/// <summary>
	/// Matches only BACKGROUND_BLOCK_EGG_1, using the same off-board guard.
	/// </summary>
	public bool BackgroundBlockEgg1(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLOCK_EGG_1;
	}

	/// <summary>
	/// Each mushroom-mud check matches one exact code, covering four mud levels for MUSHROOM_1 and
	/// three for MUSHROOM_2. These same constants are also counted by GetMudNum.
	/// </summary>
	public bool BackgroundBlankMushroom1Mud1(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_MUSHROOM_1_MUD_1;
	}

	public bool BackgroundBlankMushroom1Mud2(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_MUSHROOM_1_MUD_2;
	}

	public bool BackgroundBlankMushroom1Mud3(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_MUSHROOM_1_MUD_3;
	}

	public bool BackgroundBlankMushroom1Mud4(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_MUSHROOM_1_MUD_4;
	}

	public bool BackgroundBlankMushroom2Mud1(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_MUSHROOM_2_MUD_1;
	}

	public bool BackgroundBlankMushroom2Mud2(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_MUSHROOM_2_MUD_2;
	}

	/// <summary>
	/// Like the other mushroom-mud checks, this returns false for off-board coordinates instead of
	/// indexing outside _stageData.
	/// </summary>
	public bool BackgroundBlankMushroom2Mud3(int x, int y) {
		if( x < 0 || x >= row ) {
			return false;
		}
		
		if( y < 0 || y >= colum ) {
			return false;
		}
		
		return _stageData[x, y] == ItemType.BACKGROUND_BLANK_MUSHROOM_2_MUD_3;
	}
}
