/*
 * Drives the pause window in this process. Enter builds the scene and plays into stage 1; the
 * tests then open the pause window with Escape or the "pause" command. They check GameEngine's
 * pause state, the confirm message, corns, moves and the current view. Assertions read the
 * singletons directly, so the frames that follow each click must run before any check.
 */
using UnityEngine;
using Xunit;

public class PauseTest : GameTest
{
    const string Window = "UI Root/Camera/MessageWindow";
    const string Pause = Window + "/pauseWindowPrefab(Clone)";
    const string Message = Window + "/messageWindowPrefab(Clone)";

    void Enter()
    {
        Build();
        Run("frames 5; click UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage1; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 150");
    }

    [Fact]
    public void PauseResumeAskToQuitAndRestart()
    {
        Enter();
        // The training swipe uses one of stage 1's 25 moves, which is why 24 is expected after
        // answering No and 25 after restarting.
        Run("swipe 3 3 down; frames 90; key escape; frames 30");
        Assert.NotNull(Commands.Find(Pause));
        Assert.True(GameEngine.GetInstance().IsGamePause());

        Run("click " + Pause + "/ResumeButton; frames 30");
        Assert.Null(Commands.Find(Pause));
        Assert.False(GameEngine.GetInstance().IsGamePause());

        Run("pause; frames 30; click " + Pause + "/BackButton");
        Assert.Contains("Message-Label [label \"你确定要放弃本局吗？\"]", Run("show " + Window));
        Run("click " + Message + "/NoButton; frames 30");
        Assert.False(MessageWindow.GetInstance().IsMessageWindowOn());
        Assert.NotNull(Commands.Find(Pause));
        Assert.Equal(24, StageManager.GetInstance().StageMoves);

        int corns = UserManager.GetInstance().Corns;
        Run("click " + Pause + "/RestartButton; frames 150");
        // A restart costs 500 corns and gives back the full 25 moves.
        Assert.Equal(corns - 500, UserManager.GetInstance().Corns);
        Assert.Null(Commands.Find(Pause));
        Assert.Equal(25, StageManager.GetInstance().StageMoves);
        Assert.False(GameEngine.GetInstance().IsGamePause());
        Assert.Equal(UIManager.VIEW_GAME, UIManager.GetInstance().CurrentView());
    }

    [Fact]
    public void GiveUpThroughYesLandsOnTheMapWithNoLifeUsed()
    {
        Enter();
        // No swipe is made before giving up, and giving up through Yes costs no life, so lives
        // stay at 5.
        Run("key escape; frames 30; click " + Pause + "/BackButton; click " + Message + "/YesButton; frames 60");
        Assert.Equal(UIManager.VIEW_MAP, UIManager.GetInstance().CurrentView());
        Assert.True(Commands.Find("UI Root/Camera/MapView").activeInHierarchy);
        Assert.False(Commands.Find("UI Root/Camera/GameView").activeInHierarchy);
        Assert.Empty(Commands.Find("GameEngine").GetComponentsInChildren(typeof(GameCube)));
        Assert.Null(Commands.Find(Pause));
        Assert.Equal(5, LifeManager.GetInstance().CurrentLives);
    }

    [Fact]
    public void RestartWithTooFewCornsOpensTheStore()
    {
        Enter();
        // 499 is one short of the 500 a restart costs. The corns stay untouched and the store
        // opens over the pause window.
        UserManager.GetInstance().Corns = 499;
        Run("key escape; frames 30; click " + Pause + "/RestartButton; frames 30");
        Assert.Equal(499, UserManager.GetInstance().Corns);
        Assert.NotNull(Commands.Find(Window + "/goldCornsPurchaseWindowPrefab(Clone)"));
        Assert.NotNull(Commands.Find(Pause));
    }

    [Fact]
    public void EscapeOnTheMapHidesTheStageViewElseAsksToQuit()
    {
        Build();
        // The first Escape only closes the stage view. The second asks to quit, and Yes sets
        // Player.Quitting.
        Run("frames 5; click UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage1; frames 30; key escape; frames 30");
        Assert.False(MainView.GetInstance().IsStageViewShow());
        Assert.False(MessageWindow.GetInstance().IsMessageWindowOn());
        Run("key escape");
        Assert.True(MessageWindow.GetInstance().IsMessageWindowOn());
        Run("click " + Message + "/YesButton");
        Assert.True(Player.Quitting);
    }
}
