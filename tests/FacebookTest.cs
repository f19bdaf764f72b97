/*
 * Tests the Facebook login, the leaderboard on the stage panel and the daily invite reward. The
 * FB_FRIENDS setting lists friends as id:name:level, separated by commas. Most checks read the
 * printed tree returned by Start; others use Build and Run to inspect the invite button's tint or
 * to sample the rows' positions frame by frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FacebookTest : GameTest
{
    const string Fb = "UI Root/Camera/MessageWindow/facebookWindowPrefab(Clone)/";
    const string Board = "UI Root/Camera/MapView/StageView/Leaderboard";
    const string Corns = "; show UI Root/Camera/MapView/Top/CornsLabel";

    [Fact]
    public void LoginListsFriendsScoresAndTheFirstInviteOfTheDayIsRewarded()
    {
        string output = Start("frames 5; click UI Root/Camera/MapView/Bottom/FacebookButton; frames 20; click " + Fb + "ConnectButton; frames 20"
            + "; click " + Fb + "CloseButton; click UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage1; frames 30; show " + Board
            + "; click " + Board + "/Window/InviteRewardButton; frames 5" + Corns + "; click " + Board + "/Window/InviteRewardButton; frames 5" + Corns
            + "; show UI Root/Camera/MapView/Map/MapPanel/AAATempO/Player-Obj; url fb123://open?x=1; show UI Root/Camera/MessageWindow",
            ("FB_FRIENDS", "201:Ann:3,202:Bob:0"));
        Assert.Contains("nameLabel [label \"Ann\"]\n        scoreLabel [label \"Level 3\"]", output);
        Assert.DoesNotContain("Bob", output);                      // Bob has not reached stage 1
        Assert.Contains("LoadFriendImgFromID  fid=201", output);
        // The invite goes to every friend id, including Bob, who is left off the board.
        Assert.Contains("FB AppRequest \"Come and play with me!\" to 201,202", output);
        Assert.Single(output.Split('\n'), l => l.StartsWith("FB AppRequest"));   // the button greys out after the day's reward
        // The last corns label printed before the map dump reads 2500, the same as after the first
        // invite, so the second click added nothing.
        Assert.EndsWith("CornsLabel [label \"2500\"]", output.Substring(0, output.IndexOf("Player-Obj")).TrimEnd());
        // The player's marker has the name Player and an icon texture, and its default icon is
        // faded to alpha 0.
        Assert.Contains("name [label \"Player\"]\n  icon [texture]\n  defaultIcon [sprite DefaultIcon alpha=0]", output);
        // The url command hands in a deep link, which shows up in the message window.
        Assert.Contains("Message-Label [label \"URI=fb123://open?x=1\"]", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheInviteRewardButtonIsGreyAfterTheDaysRewardAndEnabledOnANewDay()
    {
        Directory.CreateDirectory(DataFolder);
        // The reward date is stored as today's yyyyMMdd string, so the day's reward counts as
        // already taken.
        File.WriteAllText(Path.Combine(DataFolder, "playerprefs.json"), "{\"InviteRewardDateRecord\":[\"string\",\"" + DateTime.Now.ToString("yyyyMMdd") + "\"]}");
        Build();
        string button = Board + "/Window/InviteRewardButton";
        Run("frames 5; click UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage1; frames 30; click " + button + "; frames 5");
        UISprite sprite = Commands.Find(button).GetComponent(typeof(UISprite)) as UISprite;
        // A red channel of 0.4 is the greyed tint, and the click sends no request.
        Assert.Equal(0.4f, sprite.color.r);
        Assert.DoesNotContain("FB AppRequest", Out.ToString());
        // Changing the stored date to yesterday while the game runs must re-enable the button
        // within one frame.
        PlayerPrefs.SetString("InviteRewardDateRecord", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        Run("frames 1");
        Assert.Equal(1f, sprite.color.r);
    }

    [Fact]
    public void WithNoFriendsThePlayerIsAloneInvitesEarnNothingAndTheLoginRewardComesOnce()
    {
        string login = "frames 5; click UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage1; frames 30; click " + Board + "/Window/LoginButton; frames 30";
        string output = Start(login + "; show " + Board + "/Window/Items; click " + Board + "/Window/InviteRewardButton; frames 5" + Corns);
        // With no friends, the list starts with the player's own row, named me.
        Assert.Contains("Items\n  friendScoreItemPrefab(Clone)\n    iconObj\n      friendIcon [texture]\n    nameLabel [label \"me\"]", output);
        Assert.Contains("nameLabel [label \"Invite friends\"]", output);
        Assert.Contains("CornsLabel [label \"2000\"]", output);
        // A second start in the same data folder logs in again and still shows 2000, so the login
        // reward is not paid twice.
        Assert.Contains("CornsLabel [label \"2000\"]", Start(login + Corns));
    }

    [Fact]
    public void TheLeaderboardRowsFlyUpIntoPlaceWithoutPassingIt()
    {
        Build();
        Run("frames 5; click UI Root/Camera/MapView/Map/MapPanel/AAATempO/Stage1; frames 30; click " + Board + "/Window/LoginButton");
        var highest = new Dictionary<Transform, float>();
        // Records the highest y that each row reaches over 60 frames.
        for (int i = 0; i < 60; i++)
        {
            Run("frames 1");
            foreach (FriendScoreItemScript row in Commands.Find(Board + "/Window/Items").transform.GetComponentsInChildren<FriendScoreItemScript>())
                highest[row.transform] = Math.Max(highest.GetValueOrDefault(row.transform, float.MinValue), row.transform.localPosition.y);
        }
        Assert.Equal(2, highest.Count);   // the player and the invite row
        // Each row ends at the highest point it reached, so no row rose past its place and came
        // back.
        foreach ((Transform row, float top) in highest) Assert.Equal(row.localPosition.y, top);
    }
}
