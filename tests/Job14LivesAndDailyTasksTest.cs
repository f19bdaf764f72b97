using System;
using System.IO;
using UnityEngine;
using Xunit;

public class Job14LivesAndDailyTasksTest : GameTest
{
    const string Stages = "UI Root/Camera/MapView/Map/MapPanel/AAATempO/";

    /// <summary>Saved records as a earlier start left them in the data folder.</summary>
    void Saved(string records)
    {
        Directory.CreateDirectory(DataFolder);
        File.WriteAllText(Path.Combine(DataFolder, "playerprefs.json"), "{" + records.Replace('\'', '"') + "}");
    }

    static string Lives(int lives, double minutesAgo)
    {
        return "'LifeMaxCountRecord':['int','5'],'LifeCountRecord':['int','" + lives + "'],'LastLifeTimeRecord':['string','" + DateTime.Now.AddMinutes(-minutesAgo) + "']";
    }

    [Theory]
    [InlineData(2, 61, 3)]
    [InlineData(2, 180, 5)]
    [InlineData(2, 59, 2)]
    public void LivesComeBackOneAnHourUpToTheMaximum(int lives, double minutesAgo, int expected)
    {
        Saved(Lives(lives, minutesAgo));
        Build();
        Run("frames 5");
        Assert.Equal(expected, LifeManager.GetInstance().CurrentLives);
        Assert.Equal(expected == 5, LifeManager.GetInstance().GetTimeSinceLastGame() == "Full");
    }

    [Fact]
    public void ALostLevelUsesALifeAndStartsTheClock()
    {
        Build();
        Run("click " + Stages + "Stage1; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 30");
        GameEngine.GetInstance().GameLosePending();
        Run("frames 120");
        Assert.Equal(4, LifeManager.GetInstance().CurrentLives);
        Assert.NotEqual("Full", LifeManager.GetInstance().GetTimeSinceLastGame());
        Assert.True(PlayerPrefs.HasKey("LastLifeTimeRecord"));
    }

    [Fact]
    public void DailyPlayTimeAndRewardsResetOnANewDate()
    {
        Saved("'RewardPlayTimeDate':['string','" + DateTime.Now.AddDays(-1) + "'],'RewardPlayTimeValue':['int','4000'],'RewardPlayTimeFlag20':['int','1'],"
            + "'RewardPlayLevelValue':['int','6'],'RewardPlayLevelFlag':['int','1']");
        Build();
        Run("frames 5");
        UserRewardManager r = UserRewardManager.GetInstance();
        Assert.True(r.GetPlayedSecondsToday() < 60);
        Assert.False(r.IsRewardTimeToday(20));
        Assert.Equal(0, r.GetFinishedLevelToday());
        Assert.False(r.IsRewardLevelToday());
    }
}
