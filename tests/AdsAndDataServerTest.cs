/*
 * Tests the data server and ads mostly through Start, which takes a command script of clicks, keys
 * and frame counts plus name-value settings and returns what the game printed. Successive starts
 * share the data folder, so prefs and the Facebook id written by one are read by the next unless
 * the test deletes the file; the last test builds the game and calls the managers directly
 * instead.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AdsAndDataServerTest : GameTest
{
    const string Fb = "UI Root/Camera/MessageWindow/facebookWindowPrefab(Clone)/";
    const string Login = "frames 5; click UI Root/Camera/MapView/Bottom/FacebookButton; frames 20; click " + Fb + "ConnectButton; frames 20; click " + Fb + "CloseButton";
    /// <summary>
    /// Escape opens the pause window, and its Restart button starts the level over, which is where
    /// an interstitial is asked for.
    /// </summary>
    const string Pause = "; key escape; frames 30; click UI Root/Camera/MessageWindow/pauseWindowPrefab(Clone)/RestartButton; frames 30";
    const string Play = "; click UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage1; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 150";
    static readonly (string, string) Server = ("GAME_DATA_SERVER", "1");

    [Fact]
    public void ARecordUploadedByOneRunIsSyncedByAnother()
    {
        Start(Login, Server);   // the Facebook id is kept for the next start, which wins stage 1
        string first = Start("frames 5; " + StartOnMapTest.WinStage1 + "; frames 400", Server);
        Assert.Contains("DataServer POST succees", first);
        Assert.Contains("DataServer UploadLaunchEventCo  POST succees", first);

        File.Delete(Path.Combine(DataFolder, "playerprefs.json"));   // the same player on a new device
        // After logging in again on the emptied device, the level kept by the server is read back
        // and stage 2 must show as open.
        string second = Start(Login + "; show UI Root/Camera/MessageWindow; show UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage2", Server);
        Assert.Contains("currentLevel=1\nDataServer ReadUserDataFromServerCo  sync to level 1\nFacebookPlayer  SetToStagePosIm  enter stage=2", second);
        Assert.Contains("Message-Label [label \"Have synced your game progress to this device! Have Fun!\"]", second);
        Assert.Contains("stageBg [sprite StageOn", second);
    }

    [Theory]
    [InlineData(true, "ACTIVITY showMiInterstitial")]
    [InlineData(false, "NotifyMiInterstitialFailed  s=no network")]
    public void ARestartShowsAnInterstitialOnlyOnceOneHasLoaded(bool network, string answer)
    {
        // Two restarts 200 frames apart give the interstitial time to load before the second one;
        // without the Server setting the load fails with no network.
        string output = network ? Start("frames 5" + Play + Pause + "; frames 200" + Pause, Server) : Start("frames 5" + Play + Pause + "; frames 200" + Pause);
        Assert.Contains("ACTIVITY loadMiInterstitial", output);
        Assert.Contains(answer, output);
        Assert.Equal(!network, output.Contains("ACTIVITY loadOppoInterstitial"));   // a failed load is retried 6 s later
        Assert.Equal(network, output.Contains("showMiInterstitial"));
    }

    [Fact]
    public void TheServersSettingTurnsAdsOffAtTheNextStartAndTheServerDownKeepsThem()
    {
        (string, string) tall = ("GAME_SCREEN", "1080x1920");
        Assert.Contains("AdsServerConfig  error", Start("frames 5", tall));
        // The server turns ads off here, yet this start still shows the banner, because the
        // setting only takes effect at the next start.
        Assert.Contains("ACTIVITY ShowMiBanner\n", Start("frames 5", tall, Server, ("ADS_SETTING", "0")));
        string output = Start("frames 5" + Play + Pause, tall, Server);
        // This start passes no ADS_SETTING and, even after a restart, prints no ad call at all.
        Assert.DoesNotContain("ACTIVITY", output);
    }

    [Fact]
    public void RemovingAdsHidesTheBannerAndStopsInterstitials()
    {
        Build();
        Run("frames 5");
        GameEngine.GetInstance().PurchaseCorns("GPSHCNMi_removead");   // a paid answer, given here only
        AdBannerManager.GetInstance().ShowInterstitialAD();
        Assert.Contains("ACTIVITY hideMiBanner", Out.ToString());
        Assert.DoesNotContain("loadMiInterstitial", Out.ToString());
        Assert.True(UserManager.GetInstance().AdDisabled);
        Assert.True(AdBannerManager.IsAdDisabled());
    }
}
