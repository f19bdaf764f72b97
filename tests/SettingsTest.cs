/*
 * Checks the setting window's music and sound switches across two runs of the start program that
 * share one data folder, so the second run reads what the first one saved. Open reaches the
 * setting window from the map.
 */
using Xunit;

public class SettingsTest : GameTest
{
    const string Setting = "UI Root/Camera/MessageWindow/settingWindowPrefab(Clone)/";
    const string Open = "frames 30; click UI Root/Camera/MapView/Bottom/SettingButton; frames 30; ";

    [Fact]
    public void MutedMusicAndSoundStayOffInTheNextStart()
    {
        // The first run turns both switches off. The second run must show both unchecked and play
        // no audio at all.
        Start(Open + "click " + Setting + "MusicButton; click " + Setting + "SoundButton; click " + Setting + "CloseButton; frames 30");
        string output = Start(Open + "show " + Setting + "; click " + Setting + "CloseButton; frames 30; show UI Root/Camera/MessageWindow");
        Assert.Contains("MusicButton [sprite PopWindowCheckOff]\n  SoundButton [sprite PopWindowCheckOff]", output);
        Assert.DoesNotContain("AUDIO play", output);
        Assert.EndsWith("MessageWindow\n", output.Replace("\r", ""));
    }

    [Theory]
    [InlineData("SoundButton", "AUDIO play bgm3", "AUDIO play se0")]
    [InlineData("MusicButton", "AUDIO play se0", "AUDIO play bgm3")]
    public void EachSwitchSilencesOnlyItsOwnKind(string button, string stillPlays, string silenced)
    {
        // The first run flips only one switch. The second run must still play the other kind of
        // audio.
        Start(Open + "click " + Setting + button);
        string output = Start(Open + "click " + Setting + "CloseButton");
        Assert.Contains(stillPlays, output);
        Assert.DoesNotContain(silenced, output);
    }
}
