/*
 * Checks how lives come back over time and how the daily tasks count and pay out. Each test first
 * writes saved records into its own data folder. It then either starts the real program and reads
 * what it printed, or builds the scene in this process and reads LifeManager, UserRewardManager
 * and UserManager. Saved turns single quotes into double quotes, so the records can be written
 * without escaping. Lives builds the three life records, with the last-life time set a chosen
 * number of minutes back. The records are written before Start or Build, so the game finds them
 * when it opens.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LivesAndDailyTasksTest : GameTest
{
    const string Stages = "UI Root/Camera/MapView/Map/MapPanel/AAATempO/";

    /// <summary>Saved records as an earlier start left them in the data folder.</summary>
    void Saved(string records)
    {
        Directory.CreateDirectory(DataFolder);
        // Every single quote becomes a double quote, so a record value cannot itself contain a
        // single quote.
        File.WriteAllText(Path.Combine(DataFolder, "playerprefs.json"), "{" + records.Replace('\'', '"') + "}");
    }

    static string Lives(int lives, double minutesAgo)
    {
        // Example: Lives(2, 61) gives a maximum of 5, a count of 2 and a last-life time 61 minutes
        // ago. That is one full hour, so one life returns and the label shows 3, as the first test
        // checks.
        return "'LifeMaxCountRecord':['int','5'],'LifeCountRecord':['int','" + lives + "'],'LastLifeTimeRecord':['string','" + DateTime.Now.AddMinutes(-minutesAgo) + "']";
    }

    [Fact]
    public void LivesComeBackAndADailyRewardIsGrantedOnce()
    {
        // 1200 played seconds is 0.67 of the 1800 that the TimeTask30 row below needs. So that
        // task's bar reads fill=0.67 and its FinishButton stays inactive. The TimeTask20 button is
        // clicked twice but pays once, taking corns from 1000 to 1500.
        Saved(Lives(2, 61) + ",'RewardPlayTimeDate':['string','" + DateTime.Now + "'],'RewardPlayTimeValue':['int','1200']");
        string tasks = "UI Root/Camera/MapView/DailyTasks/";
        string output = Start("frames 30; show UI Root/Camera/MapView/Top; show " + tasks + "TimeTask30; click " + tasks + "TimeTask30/FinishButton; "
            + "click " + tasks + "TimeTask20/FinishButton; click " + tasks + "TimeTask20/FinishButton; show UI Root/Camera/MapView/Top");
        // The last "Top" marks the final listing: text before it is the screen before the clicks,
        // and text after it is the screen after them.
        int after = output.LastIndexOf("Top");
        Assert.Contains("LivesLabel [label \"3\"]", output);
        Assert.Contains("RewardTips [label \"\"]", output.Substring(0, after));
        Assert.Contains("process [sprite TaskProcess fill=0.67]", output);
        Assert.Contains("no active object " + tasks + "TimeTask30/FinishButton", output);
        Assert.Contains("CornsLabel [label \"1500\"]", output.Substring(after));
        Assert.Contains("RewardTips [label \"\" alpha=0]", output.Substring(after));
        Assert.DoesNotContain("Exception", output);
    }

    /// <summary>
    /// With 2 lives, 180 minutes gives three lives back and reaches the maximum of 5. 59 minutes is
    /// under an hour, so none returns. GetTimeSinceLastGame reads "Full" only at the maximum.
    /// </summary>
    [Theory]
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
    public void ARegainedLifeIsKept()
    {
        // 4 lives and 61 minutes give the fifth life. The pause and resume that follow must not
        // count that hour again or take the life back.
        Saved(Lives(4, 61));
        Build();
        Run("frames 5");
        Assert.Equal(5, LifeManager.GetInstance().CurrentLives);
        Run("pause; resume; frames 5");
        Assert.Equal(5, LifeManager.GetInstance().CurrentLives);
    }

    [Fact]
    public void ALevelLostOnTimeUsesALifeAndStartsTheClock()
    {
        Build();
        Run("click " + Stages + "Stage1; frames 30; click UI Root/Camera/MapView/StageView/PlayButton; frames 30");
        // A time limit of 0 makes the round fail on time during the next frames. That costs one
        // life (5 to 4), starts a full hour on the clock, and stores LastLifeTimeRecord.
        GameEngine.GetInstance().timeLimit = 0;
        Run("frames 120");
        Assert.NotNull(Commands.Find("UI Root/Camera/MessageWindow/stageFailedWindowPrefab(Clone)"));
        Assert.Equal(4, LifeManager.GetInstance().CurrentLives);
        Assert.Contains(LifeManager.GetInstance().GetTimeSinceLastGame(), new[] { "60:00", "59:59" });
        Assert.NotEqual("", PlayerPrefs.GetString("LastLifeTimeRecord", ""));
    }

    [Theory]
    [InlineData("LevelTask", "'RewardPlayLevelValue':['int','6']", 600)]
    [InlineData("TimeTask30", "'RewardPlayTimeValue':['int','1800']", 200)]
    [InlineData("TimeTask60", "'RewardPlayTimeValue':['int','3600']", 500)]
    public void EachFinishButtonGrantsItsOwnRewardOnce(string task, string records, int reward)
    {
        // The play date is set to today, so the day's counters are kept rather than reset. The
        // second click checks that a reward is granted only once on top of the starting 1000
        // corns.
        Saved("'RewardPlayTimeDate':['string','" + DateTime.Now + "']," + records);
        Build();
        Run("frames 5; click UI Root/Camera/MapView/DailyTasks/" + task + "/FinishButton; click UI Root/Camera/MapView/DailyTasks/" + task + "/FinishButton");
        Assert.Equal(1000 + reward, UserManager.GetInstance().Corns);
    }

    [Fact]
    public void DailyPlayTimeAndRewardsResetOnANewDate()
    {
        // Yesterday's date with a full day's time, level count and reward flags: all of them must
        // go back to zero. Under 60 seconds allows for the few frames just run.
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
