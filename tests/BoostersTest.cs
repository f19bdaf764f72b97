/*
 * Tests boosters in stage 1 and buying them with corns. Most tests call Build and then Run command
 * scripts, so that between scripts they can look up scene objects, read labels and set private
 * fields by reflection. The purchase theory uses Start instead, which returns the printed scene
 * tree. In both cases, stage 1 is entered the same way and a first swipe uncovers the board.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BoostersTest : GameTest
{
    const string Banner = "UI Root/Camera/GameView/BottomBanner/";
    const string Window = "UI Root/Camera/MessageWindow/";
    const string EnterStage1 = "frames 5; click UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage1; frames 30; "
        + "click UI Root/Camera/MapView/StageView/PlayButton; frames 150";

    [Fact]
    public void TheDrillClearsTheTappedRowAndUsesOneDrill()
    {
        Build();
        // the training move of stage 1 uncovers the board
        Run(EnterStage1 + "; swipe 3 3 down; frames 90");
        List<GameObject> row = new List<GameObject>();
        // Keeps the cubes whose GetCOX gives 4 before the drill, so that it can later check that
        // each of them is gone.
        foreach (GameCube c in Commands.Find("GameEngine/Anchor/GamePanel").GetComponentsInChildren(typeof(GameCube)))
            if (c.GetCOX() == 4) row.Add(c.gameObject);
        Run("click " + Banner + "Prop2; tap 4 4; frames 90");
        Assert.Equal(9, row.Count);
        // Compared with null after the drill, each of the nine collected cubes must have been
        // destroyed.
        Assert.All(row, go => Assert.True(go == null));
        // Three drills are on hand before the tap, so the label reads 2 after one is used.
        Assert.Equal("2", (Commands.Find(Banner + "Prop2/Label").GetComponent(typeof(UILabel)) as UILabel).text);
        Assert.DoesNotContain("Exception", Out.ToString());
    }

    [Fact]
    public void TheClockAddsSixtySecondsOnTheTapAndWithNoneLeftOpensItsDescription()
    {
        Build();
        Run(EnterStage1 + "; swipe 3 3 down; frames 90");
        // _gameStartTime is private, so it is read and set through reflection.
        FieldInfo start = typeof(GameEngine).GetField("_gameStartTime", BindingFlags.Instance | BindingFlags.NonPublic);
        System.DateTime before = System.DateTime.Now.AddSeconds(-100);   // 100 s of the round played
        start.SetValue(GameEngine.GetInstance(), before);
        Run("click " + Banner + "Prop4; frames 60");
        // The clock moves the start time 60 s later, which gives the round 60 s more; here the
        // time played goes from 100 s to 40 s.
        Assert.Equal(before.AddSeconds(60), start.GetValue(GameEngine.GetInstance()));
        Assert.Equal("2", (Commands.Find(Banner + "Prop4/Label").GetComponent(typeof(UILabel)) as UILabel).text);
        // The first two clicks use the two clocks that are left; the third, with none left, must
        // open the booster description window.
        Run("click " + Banner + "Prop4; frames 60; click " + Banner + "Prop4; frames 60; click " + Banner + "Prop4; frames 30");
        Assert.Equal(0, PackageManager.GetInstance().GetBoosterNum(PackageManager.BOOSTER_TIME));
        Assert.NotNull(Commands.Find(Window + "boosterDescWindowPrefab(Clone)"));
    }

    [Fact]
    public void ThePackageWindowHoldsEveryKind()
    {
        Build();
        string shown = Run("frames 5; click UI Root/Camera/MapView/Bottom/PackageButton; frames 30; click " + Window + "packageWindowPrefab(Clone)/Item13; frames 30; show " + Window);
        // Item13 opens its description, and the printed message window must hold this text.
        Assert.Contains("永久免费继续游戏", shown);
    }

    [Theory]
    [InlineData("click " + Window + "packageWindowPrefab(Clone)/Item1; frames 30; click " + Window + "boosterDescWindowPrefab(Clone)/ActionButton",
        "goldCornsPurchaseWindowPrefab(Clone)")]
    [InlineData("click UI Root/Camera/MapView/Top/CoinsButton; frames 30; click " + Window + "goldCornsPurchaseWindowPrefab(Clone)/OthersTabButton; "
        + "click " + Window + "goldCornsPurchaseWindowPrefab(Clone)/OthersTab/Booster1/Button", "金币不足")]
    public void BuyingWithTooFewCornsTakesNothing(string secondBuy, string shown)
    {
        // 3 hammers for 600 of the 1000 corns, then a second buy short of corns
        string output = Start("frames 5; click UI Root/Camera/MapView/Bottom/PackageButton; frames 30; click " + Window + "packageWindowPrefab(Clone)/Item1; frames 30; "
            + "click " + Window + "boosterDescWindowPrefab(Clone)/ActionButton; frames 60; click " + Window + "packageWindowPrefab(Clone)/CloseButton; frames 60; "
            + "click UI Root/Camera/MapView/Bottom/PackageButton; frames 30; " + secondBuy + "; frames 30; show " + Window + "; show UI Root/Camera/MapView/Top/CornsLabel");
        // Only the last message window dump is checked, the one taken after the second buy.
        string after = output.Substring(output.LastIndexOf("\nMessageWindow"));
        Assert.Contains(shown, after);
        // Item1 still shows 6 hammers, the count left by the first buy, so the failed buy added
        // none.
        Assert.Contains("Item1\n      Sprite (PopWindowItemBg) [sprite PopWindowItemBg]\n      num-Label [label \"6\"]", after);
        // 1000 minus 600 leaves 400, so the failed buy took no corns.
        Assert.Contains("CornsLabel [label \"400\"]", after);
    }
}
