// The shipped stages load with their mode and target, and a stage with no level is refused.
using Xunit;

public class StageDataTest : GameTest
{
    static void Enter(int stage)
    {
        // As StageClickScript does when a stage is chosen on the map.
        UserManager.GetInstance().Stage = stage;
        // GotoStage runs before ReInitStageData, and ReInitStageData takes the stage number back
        // from UserManager. Both therefore see the number set just above.
        StageManager.GetInstance().GotoStage(stage);
        StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
    }

    /// <summary>
    /// Picks the one target value that matches the stage's mode; both rescue modes share
    /// TargetRescueNum. Any other mode gives -1, which no row expects.
    /// </summary>
    static int Target(StageManager sm)
    {
        switch (sm.StageMode)
        {
            case StageManager.STAGE_MODE_GATHER: return sm.GetGatherTarget(1);
            case StageManager.STAGE_MODE_SCORE: return sm.TargetScore;
            case StageManager.STAGE_MODE_MUD_CLEAR: return sm.GetTargetMud();
            case StageManager.STAGE_MODE_DIAMOND: return StageData.GetInstance().GetDiamondTarget();
            case StageManager.STAGE_MODE_MUSHROOM: return sm.TargetMushroomNum;
            case StageManager.STAGE_MODE_RESCUE:
            case StageManager.STAGE_MODE_RESCUE_FROM_MUD: return sm.TargetRescueNum;
            case StageManager.STAGE_MODE_ENEMY: return sm.TargetEnemyNum;
            case StageManager.STAGE_MODE_COLOR_SQE: return sm.TargetColorSeqCount;
            case StageManager.STAGE_MODE_EGG: return sm.EggTarget;
            case StageManager.STAGE_MODE_FLOWER: return sm.FlowerTarget;
            case StageManager.STAGE_MODE_PIG: return sm.PigTarget;
            case StageManager.STAGE_MODE_BOSS: return sm.GetBossTarget();
        }
        return -1;
    }

    /// <summary>
    /// Each row gives the stage, its mode, the gather type in slot 1 (0 outside gather mode) and
    /// its target.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 789, 27)]     // gather: cells to turn golden
    [InlineData(16, 1, 0, 3000)]
    [InlineData(17, 2, 0, 18)]
    [InlineData(18, 4, 0, 2)]
    [InlineData(19, 5, 0, 4)]
    [InlineData(20, 7, 0, 2)]
    [InlineData(21, 6, 0, 2)]
    [InlineData(22, 8, 0, 2)]
    [InlineData(23, 9, 0, 5)]
    [InlineData(24, 10, 0, 5)]
    [InlineData(25, 11, 0, 3)]
    [InlineData(26, 12, 0, 6)]
    [InlineData(27, 13, 0, 100)]
    public void StageLoadsWithItsModeAndTarget(int stage, int mode, int gatherType, int target)
    {
        Build();
        Enter(stage);
        StageManager sm = StageManager.GetInstance();
        Assert.Equal(mode, sm.StageMode);
        Assert.Equal(gatherType, sm.GetGatherType(1));
        Assert.Equal(target, Target(sm));
        // Every shipped stage must have moves to play and at least ten rows.
        Assert.True(sm.TargetMoves > 0);
        Assert.True(StageData.GetInstance().GetStageRow() >= 10);
    }

    [Fact]
    public void StageWithNoLevelIsRefused()
    {
        Build();
        // One past the last stage: the map has exactly that many stages, and the one after them
        // stays locked.
        int missing = StageData.StageCount() + 1;
        Assert.Equal(StageData.StageCount(), MapPanel.STAGE_NUM);
        Assert.True(StageManager.StageLocked(missing));

        // Stage 3 is loaded first so the refused load can be seen to keep its data: mode 3 and
        // gather type 1 remain, and the log names the missing stage.
        Enter(3);
        Enter(missing);
        Assert.Equal(3, StageManager.GetInstance().StageMode);
        Assert.Equal(1, StageManager.GetInstance().GetGatherType(1));
        Assert.Contains("no level file for stage " + missing, Out.ToString());
    }
}
