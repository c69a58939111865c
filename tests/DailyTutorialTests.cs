/*
 * Covers the daily reward window, device sign-in and the tutorial through scripted host runs, plus
 * one in-process check of the daily reward context. Before a run, Save presets keys that put the
 * last claim at a chosen age and cycle day. Results are read back from the printed UI, the
 * analytics log lines and the saved inbox JSON. Outputs are split at "> show" echoes, so index 0
 * holds what came before the first show and index n the text after the n-th.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Assets.Scripts.MVVM.Contexts;
using UnityEngine;
using Velnotia.Storage;
using Xunit;

public class DailyTutorialTests
{
    /// <summary>Sets the last claim as if it was made that long ago, on that day of the cycle (1-based).</summary>
    private static void LastClaim(HostRun host, TimeSpan ago, int day)
    {
        // The claim time is stored as local DateTime ticks and the index is zero-based, so day 3
        // saves lastDailyIndex 2.
        host.Save(new Dictionary<string, string>
        {
            ["lastDailyRewardClaimTime"] = (DateTime.Now - ago).Ticks.ToString(),
            ["lastDailyIndex"] = (day - 1).ToString(),
        });
    }

    /// <summary>
    /// Gives an empty string when no inbox has been saved yet, so the Contains and Matches checks
    /// never get null.
    /// </summary>
    private static string Inbox(HostRun host) => host.Saved().GetValueOrDefault("inbox_inventory", "");

    [Fact]
    public void DailyRewardOpensOnceADayAfterTheTutorialAndClaimGoesToTheInbox()
    {
        using var host = new HostRun();
        // In the run that skips the tutorial the window does not open, even after wait 3.
        var first = host.Run("tap TutorialSkip;wait 3;show");
        Assert.DoesNotContain("DailyTitle", first);

        // In the next run the window is still shut after wait 1 and open after wait 3 in all, with
        // day 1 as today; after the claim day 1 reads received, and the window is gone by the last
        // show.
        var shown = host.Run("wait 1;show;wait 2;show;tap DailyClaim;tap DailyClaim;show;wait 2;show").Split("> show");
        Assert.DoesNotContain("DailyTitle", shown[1]);
        Assert.Contains("DailyRewardWindow/DailyTitle: Daily reward", shown[2]);
        Assert.Contains("DailyDay1/DailyDay1Reward: Cooked Meat x3", shown[2]);
        Assert.Contains("DailyDay1/DailyDay1State: today", shown[2]);
        Assert.Contains("DailyDay7/DailyDay7Reward: Axe x1", shown[2]);
        Assert.Contains("DailyDay1/DailyDay1State: received", shown[3]);
        Assert.DoesNotContain("DailyTitle", shown[4]);
        // The second tap is refused: one inbox entry.
        Assert.Single(Regex.Matches(Inbox(host), "\"itemName\":\"CookedMeat\",\"itemCount\":3,"));
        // Index 0 records that day 1 was claimed.
        Assert.Equal("0", host.Saved()["lastDailyIndex"]);

        // Within a day of the claim the window stays shut.
        Assert.DoesNotContain("DailyTitle", host.Run("wait 3;show"));
    }

    [Fact]
    public void DoubleShowsAVideoAndGrantsTwiceAndAFailedVideoShowsTheErrorForAMoment()
    {
        using var host = new HostRun();
        host.Run("tap TutorialSkip");
        // A day-1 claim made 25 hours ago makes day 2 due.
        LastClaim(host, TimeSpan.FromHours(25), 1);
        // With ad-fail the first Double's video fails, and the error still shows after wait 2 but
        // is gone after a further wait 1. The second Double then shows Water Bottle x6 as received
        // and puts count 6 in the inbox.
        var shown = host.Run("wait 3;ad-fail;tap DailyDouble;show;wait 2;show;wait 1;show;tap DailyDouble;show").Split("> show");
        Assert.Contains("DailyRewardWindow/DailyError: No video available. Try again later.", shown[1]);
        Assert.Contains("DailyRewardWindow/DailyError", shown[2]);
        Assert.DoesNotContain("DailyError", shown[3]);
        Assert.Contains("DailyDay2/DailyDay2State: today", shown[3]);
        Assert.Contains("DailyDay1/DailyDay1State: claimed", shown[3]);
        Assert.Contains("DailyDay2/DailyDay2Reward: Water Bottle x6", shown[4]);
        Assert.Contains("DailyDay2/DailyDay2State: received", shown[4]);
        Assert.Contains("\"itemName\":\"WaterBottle\",\"itemCount\":6", Inbox(host));
        // Index 0 is everything before the first show, where rewardDouble must already appear.
        Assert.Contains("rewardDouble", shown[0]);
    }

    [Fact]
    public void AClaimWhileTheDoubleVideoPlaysGrantsTheRewardOnce()
    {
        GameBoot.Ensure();
        // The tutorial flag is cleared so the window can open. After 2.5 seconds of engine time, a
        // Double, a Claim while the video plays and a second Double give a single grant of 3, the
        // undoubled day-1 count, once a frame has run. The handler is removed afterwards because
        // the event is static.
        RpgData.ShowTutorial = false;
        var granted = new List<int>();
        Action<string, int> claimed = (id, count) => granted.Add(count);
        DailyRewardContext.OnDailyRewardClaimed += claimed;
        var daily = new DailyRewardContext();
        EngineLoop.Run(2.5f);
        daily.DoubleCmd();
        daily.ClaimCmd();
        daily.DoubleCmd();
        EngineLoop.Frame();
        DailyRewardContext.OnDailyRewardClaimed -= claimed;
        Assert.Equal(new[] { 3 }, granted);
    }

    [Fact]
    public void AMissedDayOrTheEndOfTheCycleStartsAgainAtDayOne()
    {
        using var host = new HostRun();
        host.Run("tap TutorialSkip");
        // A claim 49 hours ago skips a whole day, so the cycle restarts at day 1. A day-7 claim 25
        // hours ago also restarts it. A day-3 claim 25 hours ago leads to day 4, with day 3 shown
        // as claimed.
        LastClaim(host, TimeSpan.FromHours(49), 3);
        Assert.Contains("DailyDay1/DailyDay1State: today", host.Run("wait 3;show"));
        LastClaim(host, TimeSpan.FromHours(25), 7);
        var restarted = host.Run("wait 3;show");
        Assert.Contains("DailyDay1/DailyDay1State: today", restarted);
        Assert.DoesNotContain("DailyDay7State", restarted);
        LastClaim(host, TimeSpan.FromHours(25), 3);
        var next = host.Run("wait 3;show");
        Assert.Contains("DailyDay3/DailyDay3State: claimed", next);
        Assert.Contains("DailyDay4/DailyDay4State: today", next);
    }

    [Fact]
    public void FirstStartSignsTheDeviceInAndAVerifiedDeviceGoesStraightOn()
    {
        using var host = new HostRun();
        // The first run signs the device in, saves auth_verified as 1 and a 32-character auth_id,
        // and reaches the tutorial with no auth status shown; a second run logs nothing from
        // AuthContext and goes straight to the tutorial.
        var first = host.Run("show");
        Assert.Contains("[AuthContext] Auth ok", first);
        Assert.Contains("TutorialIntroText", first);
        Assert.DoesNotContain("AuthStatus", first);
        Assert.Equal("1", host.Saved()["auth_verified"]);
        Assert.Equal(32, host.Saved()["auth_id"].Length);

        var second = host.Run("show");
        Assert.DoesNotContain("[AuthContext]", second);
        Assert.Contains("TutorialIntroText", second);
    }

    [Fact]
    public void AFailedSignInShowsTheErrorAndRetryTriesAgain()
    {
        using var host = new HostRun();
        // Offline, sign-in fails and the first retry fails again. After online and wait 20 the
        // loading camera's x is in the 40s. The next retry signs in, and the tutorial follows with
        // no error.
        var shown = host.Run("show;tap AuthRetry;show;online;wait 20;show LoadingCamera;tap AuthRetry;wait 1;show", "--offline").Split("> show");
        Assert.Contains("AuthError/AuthErrorText: Could not sign in. Check the connection and retry.", shown[1]);
        Assert.DoesNotContain("TutorialIntro", shown[1]);
        Assert.Contains("[AuthContext] Failed to auth", shown[1]);
        Assert.Contains("AuthErrorText", shown[2]);
        // Meanwhile the loading screen's camera pans to x = 54 and turns back.
        Assert.Matches("LoadingCamera: active, at \\(4[0-9]\\.", shown[3]);
        Assert.Contains("[AuthContext] Auth ok", shown[3]);
        Assert.Contains("TutorialIntroText", shown[4]);
        Assert.DoesNotContain("AuthError", shown[4]);
        Assert.Equal("1", host.Saved()["auth_verified"]);
    }

    [Fact]
    public void TutorialWalksItsBlocksAndEventsAndSendsItsSteps()
    {
        using var host = new HostRun();
        // Each step opens the next. Start brings the first OK window, and looking at the tree
        // brings the chop hint. Holding the tool button 1.2 brings the gather hint, and holding
        // interact 1.2 brings the closing window, whose OK leaves no tutorial text. Every listed
        // analytics step must appear in the run.
        var shown = host.Run("show;tap TutorialStart;show;tap TutorialOk;look TutorialTree;show;" +
                             "hold ToolButton 1.2;show;hold InteractButton 1.2;show;tap TutorialOk;show").Split("> show");
        Assert.Contains("TutorialIntro/TutorialIntroText: Welcome, survivor! Shall we learn the basics?", shown[1]);
        Assert.Contains("TutorialOkWindow/TutorialOkWindowText: Find the tree and look at it.", shown[2]);
        Assert.Contains("TutorialHint/TutorialHintText: Hold the attack button to chop it.", shown[3]);
        Assert.Contains("TutorialHint/TutorialHintText: Hold the interact button to gather the wood.", shown[4]);
        Assert.Contains("TutorialOkWindow/TutorialOkWindowText: Well done! You are ready to survive.", shown[5]);
        Assert.DoesNotContain("Tutorial", shown[6]);
        var all = string.Concat(shown);
        foreach (var step in new[] { "Tutorial0()", "Tutorial1()", "TutorialOk1()", "TutorialOk10()", "TutorialOk11()", "Tutorial2()", "TutorialOk2()" })
            Assert.Contains("[FirebaseAnalytics] " + step, all);

        Assert.DoesNotContain("Tutorial", host.Run("show"));
    }

    [Fact]
    public void AnEventPassesOnlyByAHoldLongEnoughWhileLookingAtItsObject()
    {
        using var host = new HostRun();
        // A 0.5 hold on the tree is too short and the chop hint stays. Looking at the campfire
        // hides it, and a 1.2 hold while looking there does not pass the event. Looking back at
        // the tree shows the hint again, and TutorialOk10 is never sent.
        var shown = host.Run("tap TutorialStart;tap TutorialOk;look TutorialTree;hold ToolButton 0.5;show;" +
                             "look Campfire;show;hold ToolButton 1.2;look TutorialTree;show").Split("> show");
        Assert.Contains("Hold the attack button to chop it.", shown[1]);
        Assert.DoesNotContain("TutorialHint", shown[2]);
        Assert.Contains("Hold the attack button to chop it.", shown[3]);
        Assert.DoesNotContain("TutorialOk10", string.Concat(shown));
    }

    [Fact]
    public void SkipEndsTheTutorialForGood()
    {
        using var host = new HostRun();
        // Skip logs TutorialSkip and saves velnotia_show_tutorial as 0, and a later run shows no
        // tutorial text.
        var first = host.Run("tap TutorialSkip;show");
        Assert.Contains("[FirebaseAnalytics] TutorialSkip()", first);
        Assert.DoesNotContain("TutorialIntro", first.Split("> show")[1]);
        Assert.Equal("0", host.Saved()["velnotia_show_tutorial"]);
        Assert.DoesNotContain("Tutorial", host.Run("wait 1;show"));
    }
}
