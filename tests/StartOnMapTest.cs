/*
 * Checks the map the start program opens on and that a won stage 1 is kept. The first run lists
 * the map and wins stage 1 with the fixed steps in WinStage1. A second run on the same data folder
 * then shows the stars and the daily level progress. The drag test shows that the first stages are
 * off screen once many are won, and that dragging the map brings them back.
 */
using Xunit;

public class StartOnMapTest : GameTest
{
    const string Map = "UI Root/Camera/MapView/Map/MapPanel/AAATempO/";
    const string Shown = "show " + Map + "Stage1; show " + Map + "Stage2; show UI Root/Camera/MapView/Top";

    // Stage 1 won by hand with the seed the tests use: the training swipe first, then lines in the gold rows.
    public const string WinStage1 = "click " + Map + "Stage1; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 150; "
        + "swipe 3 3 down; frames 210; swipe 1 2 up; frames 90; swipe 1 2 up; frames 90; swipe 1 2 up; frames 90; swipe 1 2 up; frames 90; "
        + "swipe 1 7 up; frames 90; swipe 1 7 up; frames 90; swipe 1 5 right; frames 3090";

    [Fact]
    public void StartsOnTheMapAndASecondStartShowsTheRecordsOfTheFirst()
    {
        // Stage 1 and Stage 2 are listed before the win, which is why one shows StageOn and the
        // other StageOff.
        string first = Start("frames 5; " + Shown + "; " + WinStage1);
        Assert.Contains("stageBg [sprite StageOn alpha=0.95]", first);
        Assert.Contains("stageBg [sprite StageOff alpha=0.9]", first);
        Assert.Contains("LivesLabel [label \"5\"]", first);
        Assert.Contains("CornsLabel [label \"1000\"]", first);
        Assert.Contains("ChapterLabel [label \"Chapter 0\\nComplete!\"]", first);
        Assert.DoesNotContain("Exception", first);

        // DataFolder belongs to this test object, so the second start reads the records the first
        // one saved. "1/6" is one level finished of the six the level task needs.
        string second = Start("frames 5; " + Shown + "; show UI Root/Camera/MapView/DailyTasks/LevelTask");
        Assert.Contains("stageBg [sprite StageStar3]", second);
        Assert.Contains("stageBg [sprite StageOn alpha=0.95]", second);
        Assert.Contains("process [label \"1/6\"]", second);
    }

    [Fact]
    public void ADragOfTheMapBringsBackTheFirstStagesOnceManyAreWon()
    {
        Saved(15);
        Build();
        Run("frames 5");
        // With 15 stages won, Stage1 starts inactive. A drag of 1400 brings it back into view so
        // that it can be clicked.
        Assert.False(Commands.Find(Map + "Stage1").activeInHierarchy);
        Run("drag UI Root/Camera/MapView/Map/MapPanel 1400; click " + Map + "Stage1; frames 30");
        Assert.Contains("StageLabel [label \"Level 1\"]", Run("show UI Root/Camera/MapView/StageView"));
    }
}
