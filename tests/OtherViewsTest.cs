/*
 * Checks the side views and the training banners through the real start program, one command list
 * per test. Assertions match the printed scene tree, where "show" prints a node, its children
 * indented by two spaces, and "(inactive)" for a hidden node. Consecutive "show" commands print
 * one after another, so several asserts match across two listings at once. Play is a format string
 * that takes the stage number and opens that stage from the map.
 */
using System.IO;
using Xunit;

public class OtherViewsTest : GameTest
{
    const string Cam = "UI Root/Camera/";
    const string Bottom = "UI Root/Camera/MapView/Bottom/";
    const string Play = "frames 5; click UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage{0}; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 150";

    [Fact]
    public void TheViewsOpenAndGoBackToTheMap()
    {
        // Every segment ends back on the map before the next button is clicked. Moving a "show"
        // command would break the multi-line matches below.
        string output = Start("frames 5; click " + Bottom + "AboutButton; show " + Cam + "AboutView; key escape; show " + Cam + "AboutView; show " + Bottom + "AboutButton"
            + "; click " + Cam + "MapView/Map/MapPanel/AAATempO/Stage1; frames 30; show " + Cam + "MapView/StageView/StageLabel; click " + Cam + "MapView/StageView/CloseButton; frames 30"
            + "; click " + Bottom + "MoreAppButton; click " + Cam + "MoreAppsView/App3; click " + Cam + "MoreAppsView/BackButton"
            + "; click " + Bottom + "ChartButton; key escape; show " + Cam + "ShopView; click " + Cam + "ShopView/BackButton"
            + "; click " + Bottom + "ShopButton; click " + Cam + "ShopView/BackButton; show " + Cam + "ShopView"
            + "; click " + Bottom + "OptionsButton; click UI Root/Camera/MapView/Top/Chapter/OKButton; show " + Cam + "MessageWindow; show " + Bottom + "AboutButton");
        Assert.Contains("AboutView\n  AboutLabel [label \"About\"]", output);
        Assert.Contains("AboutView (inactive)\nAboutButton [sprite Button]", output);   // Escape goes to view 13, the map
        Assert.Contains("StageLabel [label \"Level 1\"]", output);                      // where stages open
        Assert.Contains("OpenURL itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=639101756", output);
        Assert.Contains("ShopView\n  CoinsButton [sprite CoinsIcon]", output);   // Escape does nothing in view 5
        Assert.Contains("ShopView (inactive)\nMessageWindow\nAboutButton [sprite Button]", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void StageOnesTrainingStepsOnAndTheTimedBannerClosesItself()
    {
        string banner = "; show " + Cam + "MessageWindow";
        // The banner is listed three times: on entering, after the training swipe, and 150 frames
        // later. The last listing must be a bare MessageWindow, which shows the banner closed
        // itself.
        string output = Start(string.Format(Play, 1) + banner + "; swipe 3 3 down; frames 90" + banner + "; frames 150" + banner);
        Assert.Contains("Label [label \"交换宝石来匹配消除！消除过后的格子就会变成黄金通道！\"]", output);
        Assert.Contains("Label [label \"干得好，把所有的格子都打成黄金通道就可以过关！\"]", output);
        // EndsWith checks that the final listing printed the MessageWindow node with no children
        // under it.
        Assert.EndsWith("MessageWindow", output.TrimEnd());
    }

    [Fact]
    public void AnImageTrainingBannerStaysUntilTheFirstMatch()
    {
        Directory.CreateDirectory(DataFolder);
        // Only stage 6's lock record is cleared, along with a highest stage of 5, which is enough
        // for its map button to open the stage.
        File.WriteAllText(Path.Combine(DataFolder, "playerprefs.json"), "{\"HighestStageRecord\":[\"int\",\"5\"],\"StageLockRecord6\":[\"int\",\"0\"]}");
        string banner = "; show " + Cam + "MessageWindow";
        // 300 idle frames show the banner does not time out. The swipe makes the first match, and
        // after that the window is empty.
        string output = Start(string.Format(Play, 6) + "; frames 300" + banner + "; swipe 2 5 right; frames 60" + banner);
        Assert.Contains("MessageWindow\n  trainingImageWindowExPrefab(Clone)\n    icon [sprite ChainTraining1]\n    message [label \"匹配封住的宝石可以让它解封！\"]", output);
        Assert.EndsWith("MessageWindow", output.TrimEnd());
    }
}
