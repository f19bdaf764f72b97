/*
 * Plays stages in this process and checks wins, losses, move counts, rewards and the saved stage
 * records. Engine reads the engine's private hint fields through reflection. Play keeps swiping
 * the hinted cell until the round ends. Board maps each cell to its tile type from the GameCube
 * components. InLine and Swap use that map to find a swap with the right neighbour, (x, y) with
 * (x, y + 1), that does or does not make a line of three. OneTileShortOnStageThree sets stage 3's
 * private gather counters so that one such swap wins.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class PlayLevelTest : GameTest
{
    const string Stages = "UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage";
    const string Failed = "UI Root/Camera/MessageWindow/stageFailedWindowPrefab(Clone)";
    static readonly string[] Dirs = { "", "left", "right", "up", "down" };   // the engine's hint directions 1..4

    static int Engine(string field)
    {
        // GetField returns null for an unknown name, so a renamed field fails here with a
        // NullReferenceException rather than a clear message.
        return (int)typeof(GameEngine).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(GameEngine.GetInstance());
    }

    /// <summary>Opens the stage from the map and swipes the engine's own hints until the round ends.</summary>
    void Play(int stage, string first = "")
    {
        Run("frames 5; click " + Stages + stage + "; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 150" + first);
        // The loop ends after 60 swipes, or once the engine is splashing (won), the view has left
        // the game, or the failed window is shown. Each pass reads a fresh hint after the previous
        // swipe's 90 frames.
        for (int i = 0; i < 60 && !GameEngine.GetInstance().Splashing && UIManager.GetInstance().CurrentView() == UIManager.VIEW_GAME && Commands.Find(Failed) == null; i++)
            Run("swipe " + Engine("hintX") + " " + Engine("hintY") + " " + Dirs[Engine("hintDirection")] + "; frames 90");
    }

    [Fact]
    public void StageOneIsWonAndTheNextStageUnlocked()
    {
        Build();
        Play(1, "; swipe 3 3 down; frames 200");   // the training's first swap
        // 3000 frames leave time for the win sequence to run through and return to the map.
        Run("frames 3000");
        Assert.Equal(UIManager.VIEW_MAP, UIManager.GetInstance().CurrentView());
        Assert.True(StageManager.StageStars(1) >= 1);
        Assert.Equal(GameView.GetInstance().Score, StageManager.StageScore(1));
        Assert.False(StageManager.StageLocked(2));
        Assert.Contains("stageBg [sprite StageStar", Run("show " + Stages + "1"));
        Assert.Empty(Player.Exceptions);
    }

    /// <summary>Stage 3 (18 tiles of colour 1 and 18 of colour 2) one colour-2 tile short of its target, with the moves given; returns the winning swap.</summary>
    (int, int) OneTileShortOnStageThree(int moves)
    {
        // Saved(2) marks stages 1 and 2 won, so stage 3 opens.
        Saved(2);
        Build();
        Run("frames 5; click " + Stages + "3; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 200");
        // Colour 1 is set to its full 18 and colour 2 to 17 of 18. Swap(true, 2) then picks a swap
        // whose line moves a colour-2 tile into place, which completes the target.
        typeof(StageManager).GetField("_gatherNum1", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(StageManager.GetInstance(), 18);
        typeof(StageManager).GetField("_gatherNum2", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(StageManager.GetInstance(), 17);
        StageManager.GetInstance().StageMoves = moves;
        return Swap(true, 2);
    }

    [Fact]
    public void AWinOnTheLastMoveEndsInOneVictoryAndNoLoss()
    {
        (int x, int y) = OneTileShortOnStageThree(1);
        // The log length is noted here so that only the output from the winning swipe onward is
        // inspected.
        int from = Out.ToString().Length;
        Run("swipe " + x + " " + y + " right; frames 3000");
        string log = Out.ToString().Substring(from);
        // Splitting on the sound line and subtracting one counts how many times it was played.
        Assert.Equal(1, log.Split("AUDIO play se15\n").Length - 1);   // the victory animation's sound
        // Winning on the last move must not also be taken as a loss: no pending loss is logged, no
        // life is used, and no failed window appears.
        Assert.DoesNotContain("GameLosePending", log);
        Assert.Equal(5, LifeManager.GetInstance().CurrentLives);
        Assert.Null(Commands.Find(Failed));
        Assert.Equal(UIManager.VIEW_MAP, UIManager.GetInstance().CurrentView());
        Assert.False(StageManager.StageLocked(4));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void EachMoveLeftAtTheVictoryBecomesABulletThatSplashesOnItsCell()
    {
        (int x, int y) = OneTileShortOnStageThree(3);
        Run("swipe " + x + " " + y + " right");
        var flights = new Dictionary<GameObject, List<Vector3>>();
        // Every frame, the position of each powerTag child of PowerPanel is recorded, keyed by its
        // object. This runs until the view leaves the game or 3000 frames pass.
        for (int i = 0; i < 3000 && UIManager.GetInstance().CurrentView() == UIManager.VIEW_GAME; i++)
        {
            Run("frames 1");
            foreach (Transform t in Commands.Find("GameEngine/Anchor/PowerPanel").transform)
                if (t.name == "powerTag")
                {
                    if (!flights.ContainsKey(t.gameObject)) flights[t.gameObject] = new List<Vector3>();
                    flights[t.gameObject].Add(t.localPosition);
                }
        }
        Assert.Equal(2, flights.Count);   // 3 moves, one used by the winning swap
        foreach (List<Vector3> p in flights.Values)
        {
            // p[1] - p[0] is one frame's step, so a bullet needs at least two samples. Its speed
            // is taken as constant.
            Vector3 splash = p[p.Count - 1] + (p[1] - p[0]);   // the bullet splashes at the end of its next step
            // The splash point is turned back into a cell index by removing half a tile and
            // dividing by the tile size, rounded. Example: with a tileHeight of 80, y = 200 gives
            // (200 - 40) / 80 = 2. The y-derived index is passed first, and the cell's position
            // must lie within 0.5 units of the splash.
            Vector3 cell = GameEngine.GetInstance().GetCubePosition((int)System.Math.Round((splash.y - GameEngine.GetInstance().tileHeight / 2) / GameEngine.GetInstance().tileHeight),
                (int)System.Math.Round((splash.x - GameEngine.GetInstance().tileWidth / 2) / GameEngine.GetInstance().tileWidth));
            Assert.True(System.Math.Abs(splash.x - cell.x) < 0.5f && System.Math.Abs(splash.y - cell.y) < 0.5f, "splash at " + splash + ", nearest cell at " + cell);
        }
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void AStageOfAnotherModeShowsNoGatherTarget()
    {
        // Saved(15) opens stages up to 16. Stage 10 shows a gather target; stage 16 is a score
        // stage, so neither its stage view nor its top banner may show one.
        Saved(15);
        Build();
        Run("frames 5; click " + Stages + "10; frames 30");
        Assert.Contains("Target1 [sprite", Run("show UI Root/Camera/MapView/StageView"));
        int from = Out.ToString().Length;
        Run("click UI Root/Camera/MapView/StageView/CloseButton; frames 30; click " + Stages + "16; frames 30; show UI Root/Camera/MapView/StageView");
        Run("click UI Root/Camera/MapView/StageView/PlayButton; frames 150; show UI Root/Camera/GameView/TopBanner");
        string shown = Out.ToString().Substring(from);
        Assert.Contains("StageLabel [label \"Level 16\"]", shown);
        Assert.DoesNotContain("Target1", shown);
        Assert.Contains("MovesLabel", shown);
        Assert.DoesNotContain("GatherFruit", shown);
    }

    [Fact]
    public void OutOfMovesTheStageFailsAndContinueCostsCorns()
    {
        // Stage 17 is played with the engine's hints until the failed window appears. That leaves
        // 0 moves and uses one life.
        Saved(16);
        Build();
        Play(17);
        Assert.NotNull(Commands.Find(Failed));
        Assert.Equal(0, StageManager.GetInstance().StageMoves);
        Assert.Equal(4, LifeManager.GetInstance().CurrentLives);
        int corns = UserManager.GetInstance().Corns;
        // Here, Continue charges 500 corns and returns to the map.
        Run("click " + Failed + "/ContinueButton; frames 30");
        Assert.Equal(corns - 500, UserManager.GetInstance().Corns);
        Assert.Equal(UIManager.VIEW_MAP, UIManager.GetInstance().CurrentView());
        Assert.Null(Commands.Find(Failed));
    }

    [Fact]
    public void ContinueWithTooFewCornsOpensTheStoreAndBackGoesToTheMap()
    {
        Saved(16);
        Build();
        Play(17);
        // 100 corns is below the 500 that Continue costs. The store opens with no charge, and Back
        // still goes to the map without taking corns.
        UserManager.GetInstance().Corns = 100;
        Run("click " + Failed + "/ContinueButton; frames 30");
        Assert.Equal(100, UserManager.GetInstance().Corns);
        Assert.NotNull(Commands.Find("UI Root/Camera/MessageWindow/goldCornsPurchaseWindowPrefab(Clone)"));
        Run("click " + Failed + "/BackButton; frames 30");
        Assert.Equal(UIManager.VIEW_MAP, UIManager.GetInstance().CurrentView());
        Assert.Equal(100, UserManager.GetInstance().Corns);
    }

    /// <summary>The tile types on the board by cell.</summary>
    static Dictionary<(int, int), int> Board()
    {
        var b = new Dictionary<(int, int), int>();
        // Cells are keyed by GetCOX and GetCOY. Should two cubes share a cell, the later one in
        // the child order is kept.
        foreach (GameCube c in Commands.Find("GameEngine").GetComponentsInChildren(typeof(GameCube)))
            b[(c.GetCOX(), c.GetCOY())] = c.GetCubeType();
        return b;
    }

    static bool InLine(Dictionary<(int, int), int> b, int x, int y)
    {
        int t = b[(x, y)];
        // The local Run hides the inherited Run here. It counts tiles of the same type going one
        // way from (x, y) and stops at the first empty cell or different type.
        int Run(int dx, int dy) { int n = 0; while (b.TryGetValue((x + dx * (n + 1), y + dy * (n + 1)), out int u) && u == t) n++; return n; }
        // Two neighbours plus the cell itself make a line of three. Example: one match to the left
        // and one to the right gives 1 + 1 = 2.
        return Run(1, 0) + Run(-1, 0) >= 2 || Run(0, 1) + Run(0, -1) >= 2;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ASwapThatMakesALineScoresAndUsesAMoveElseItSwapsBack(bool line)
    {
        Saved(2);
        Build();
        Run("frames 5; click " + Stages + "3; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 200");
        var b = Board();
        (int x, int y) = Swap(line);
        int from = Out.ToString().Length;
        // Run returns the whole log, so Substring(from) keeps only this swipe's output.
        string sounds = Run("swipe " + x + " " + y + " right; frames 60").Substring(from);
        // The swap sound plays once for a kept swap and twice when the tiles swap back.
        Assert.Equal(line ? 1 : 2, sounds.Split("AUDIO play se10\n").Length - 1);   // the swap, and the swap back
        Assert.Equal(line ? 24 : 25, StageManager.GetInstance().StageMoves);
        Assert.Equal(line, GameView.GetInstance().Score > 0);
        // A swap that makes no line must leave every cell's type as it was.
        if (!line) Assert.Equal(b, Board());
    }

    /// <summary>A cell whose swap with its right neighbour makes a line (of the type, if given) or doesn't.</summary>
    static (int, int) Swap(bool line, int type = 0)
    {
        var b = Board();
        foreach (var ((x, y), t) in b)
        {
            // Skips tile types outside 1..6, cells with no right neighbour, and pairs of the same
            // type, since swapping those changes nothing.
            if (t < 1 || t > 6 || !b.TryGetValue((x, y + 1), out int u) || u < 1 || u > 6 || u == t) continue;
            // The two cells are swapped in the map, both are tested for a line, and the swap is
            // undone before the next cell is tried.
            b[(x, y)] = u; b[(x, y + 1)] = t;
            // && binds tighter than ||. With a type given, a line counts only when the tile moved
            // into that cell is of that type.
            bool makes = InLine(b, x, y) && (type == 0 || u == type) || InLine(b, x, y + 1) && (type == 0 || t == type);
            b[(x, y)] = t; b[(x, y + 1)] = u;
            if (makes == line) return (x, y);
        }
        // Assert.Fail throws, so the return below is never reached; it is there only so the method
        // returns a value on every path.
        Assert.Fail("no such swap on the board");
        return (0, 0);
    }

    [Fact]
    public void TheHintAppearsAfterFourIdleSeconds()
    {
        Saved(2);
        Build();
        Run("frames 5; click " + Stages + "3; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 200");
        Assert.DoesNotContain("hintDotPrefab", Run("show GameEngine/Anchor/GamePanel"));
        // 4200 ms is just past the four idle seconds. The five frames after it let the hint appear
        // before the panel is listed.
        Thread.Sleep(4200);   // the engine times idleness on the wall clock
        Assert.Contains("hintDotPrefab", Run("frames 5; show GameEngine/Anchor/GamePanel"));
    }
}
