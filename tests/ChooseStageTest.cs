/*
 * Tests the stage panel on the map: the targets it shows for stage 1, Play, Close, a locked stage
 * and a player with no lives left. The first test reads the printed tree from Start, and the
 * others use Build and Run and then ask MainView, UIManager and UserManager about their state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ChooseStageTest : GameTest
{
    const string Stages = "UI Root/Camera/MapView/Map/MapPanel/AAATempO/";
    const string Panel = "UI Root/Camera/MapView/StageView";

    [Fact]
    public void StageOneShowsItsTargetsAndPlayStartsTheLevel()
    {
        string output = Start("frames 60; click " + Stages + "Stage1; frames 30; show " + Panel + "; show UI Root/Camera/MapView/BlackBg"
            + "; click " + Panel + "/PlayButton; frames 30; show UI Root/Camera/GameView/TopBanner");
        // Output before TopBanner belongs to the map panel, and output after it belongs to the
        // game view, so each check looks only at its own part.
        int game = output.IndexOf("TopBanner");
        Assert.Contains("StageLabel [label \"Level 1\"]", output.Substring(0, game));
        Assert.Contains("Target1 [sprite Cube789]\n    Label [label \"27\"]", output.Substring(0, game));
        Assert.Contains("BlackBg [sprite BlackBg alpha=0.6]", output);
        Assert.Contains("MovesLabel [label \"25\"]", output.Substring(game));
        Assert.Contains("GatherFruit1 [sprite Cube789]\n    Label [label \"27\"]", output.Substring(game));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void CloseHidesThePanelAndALockedStageOpensNothing()
    {
        Build();
        Run("frames 30; click " + Stages + "Stage1; frames 30; click " + Panel + "/CloseButton; frames 60");
        Assert.False(MainView.GetInstance().IsStageViewShow());
        Assert.False(MainView.GetInstance().blackBg.gameObject.activeSelf);
        // Closing slides the panel off to this position rather than deactivating it.
        Assert.Equal(new Vector3(1136f, -1136f, 0), MainView.GetInstance().stageViewObj.transform.localPosition);

        // Only stage 1 has been reached, so Stage2 is locked: no panel opens and the stage stays
        // 1.
        Run("click " + Stages + "Stage2; frames 30");
        Assert.False(MainView.GetInstance().IsStageViewShow());
        Assert.Equal(1, UserManager.GetInstance().Stage);
    }

    [Fact]
    public void PlayWithNoLivesLeftStaysOnTheMap()
    {
        Directory.CreateDirectory(DataFolder);
        // Prefs are written in the stub's "type, value" format; 0 of 5 lives, with the last life
        // taken now, leaves no life refilled.
        File.WriteAllText(Path.Combine(DataFolder, "playerprefs.json"), "{\"LifeMaxCountRecord\":[\"int\",\"5\"],\"LifeCountRecord\":[\"int\",\"0\"],"
            + "\"LastLifeTimeRecord\":[\"string\",\"" + DateTime.Now + "\"]}");
        Build();
        Run("frames 30; click " + Stages + "Stage1; frames 30; click " + Panel + "/PlayButton; frames 30");
        // Play does nothing: the view stays the map and the panel stays open.
        Assert.Equal(UIManager.VIEW_MAP, UIManager.GetInstance().CurrentView());
        Assert.True(MainView.GetInstance().IsStageViewShow());
    }
}
