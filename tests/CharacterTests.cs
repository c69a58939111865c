/*
 * Drives the character screen, vitals, levelling and nickname rules through scripted host runs and
 * checks the printed stats and UI lines and the saved keys. Scripts are semicolon-separated
 * commands such as give, tap, drag, wait, xp, stats and show. The output is split at echoed
 * commands like "> drag" or "> show" to tell the states apart. Between runs of one host only saved
 * keys and what Save writes carry over, so each further Run acts as a restart.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class CharacterTests
{
    /// <summary>
    /// Reads the number after a label, such as 12.5 from "Hunger 12.5", taking the occurrence-th
    /// match so a script with two stats commands can read either one; the invariant culture makes
    /// the dot the decimal mark whatever the machine's locale.
    /// </summary>
    private static float Stat(string output, string name, int occurrence = 0)
    {
        var matches = Regex.Matches(output, name + @" (-?[\d.]+)");
        return float.Parse(matches[occurrence].Groups[1].Value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Seconds since the Unix epoch as a round-trip string, the form these tests save for the
    /// nickname and boost time keys.
    /// </summary>
    private static string Epoch(DateTime time) => (time - DateTime.UnixEpoch).TotalSeconds.ToString("R", CultureInfo.InvariantCulture);

    [Fact]
    public void EquipmentWearsHelmetOpensBagEquipsToolAndRefusesWhatASlotDoesNotTake()
    {
        using var host = new HostRun();
        // The first two drags are refused: the RawMeat in pocket 1 does not fit the head slot, and
        // the bag slot stays empty before a backpack is worn. The second group equips the helmet
        // from pocket 4 and the backpack from pocket 5 into BagToolSlot0. It then bags the stone
        // and swaps pocket 0's StoneHatchet with the held Cleaver.
        var output = host.Run("give Stone 4;give LeatherHelmet;give Backpack;tap InventoryButton;stats;" +
            "drag PocketSlot1 HeadEquipmentSlot0;drag PocketSlot3 BagSlot0;show;" +
            "drag PocketSlot4 HeadEquipmentSlot0;drag PocketSlot5 BagToolSlot0;drag PocketSlot3 BagSlot0;drag PocketSlot0 MainToolSlot0;stats;show");
        // Text before the "> drag PocketSlot4" echo holds the first stats and show, and text from
        // it on holds the final ones.
        var before = output.Substring(0, output.IndexOf("> drag PocketSlot4"));
        var after = output.Substring(output.IndexOf("> drag PocketSlot4"));
        Assert.Contains("Defense 0, Tool Cleaver", before);
        Assert.DoesNotContain("HeadEquipmentSlot0/Icon", before);
        Assert.DoesNotContain("BagSlot0/Icon", before);
        Assert.Contains("PocketSlot1/Icon: [RawMeat]", before);
        Assert.DoesNotContain("HeadPreview/LeatherHelmet", before);

        Assert.Contains("HeadEquipmentSlot0/Icon: [LeatherHelmet]", after);
        Assert.Contains("HeadPreview/LeatherHelmet: [LeatherHelmet model]", after);
        Assert.Contains("BackpackPreview/Backpack: [Backpack model]", after);
        Assert.Contains("BagSlot0/Icon: [Stone]", after);
        Assert.Contains("Defense 3, Tool StoneHatchet", after);
        Assert.Contains("ToolPreview/StoneHatchet", after);
        Assert.Contains("PocketSlot0/Icon: [Cleaver]", after);
    }

    [Fact]
    public void NicknameIsStoredAndShownThenRestrictedFor30Days()
    {
        using var host = new HostRun();
        // Right after the change the cooldown reads 29 days, and the name is saved in
        // velnotia_player_name and shown again by a later run.
        var output = host.Run("tap InventoryButton;tap ChangeNameButton;type TextInputField Bob;tap TextInputWindowOk;show;tap ChangeNameButton;show");
        Assert.Contains("Stats/PlayerName: Bob", output);
        Assert.Contains("OkWindow/OkWindowDesc: You can change your nickname again in 29 days", output);
        Assert.Equal("Bob", host.Saved().GetValueOrDefault("velnotia_player_name"));
        Assert.Contains("Stats/PlayerName: Bob", host.Run("show"));

        // The last change was long ago: the next one starts a new 30 days from now.
        host.Save(new Dictionary<string, string> { ["velnotia_player_next_time_change_name"] = Epoch(DateTime.UtcNow.AddDays(-40)) });
        output = host.Run("tap InventoryButton;tap ChangeNameButton;type TextInputField Carl;tap TextInputWindowOk;tap ChangeNameButton;show");
        Assert.Contains("OkWindow/OkWindowDesc: You can change your nickname again in 29 days", output);
    }

    [Fact]
    public void EmptyOrUnchangedNameIsIgnoredAndStartsNoCooldown()
    {
        using var host = new HostRun();
        host.Save(new Dictionary<string, string> { ["velnotia_player_name"] = "Ann" });
        // The empty name and the unchanged name Ann are both ignored, and no "again in" notice
        // appears anywhere, so the later change to Bob still goes through.
        var output = host.Run("tap InventoryButton;tap ChangeNameButton;type TextInputField;tap TextInputWindowOk;" +
            "tap ChangeNameButton;type TextInputField Ann;tap TextInputWindowOk;show;" +
            "tap ChangeNameButton;type TextInputField Bob;tap TextInputWindowOk;show");
        Assert.DoesNotContain("again in", output);
        var ignored = output.Substring(0, output.IndexOf("TextInputField Bob"));
        Assert.Contains("Stats/PlayerName: Ann", ignored);
        Assert.Contains("Stats/PlayerName: Bob", output.Substring(output.IndexOf("TextInputField Bob")));
    }

    [Fact]
    public void VitalsFallHurtWhenEmptyWarnAndRiseWhenEatenAndAreKept()
    {
        using var host = new HostRun();
        // A fresh character loses hunger and thirst at different rates: after wait 10 hunger reads
        // 99 and thirst 99.3, compared to one decimal place.
        var fresh = host.Run("wait 10;stats");
        Assert.Equal(99f, Stat(fresh, "Hunger"), 1);
        Assert.Equal(99.3f, Stat(fresh, "Thirst"), 1);

        // Hunger starts at 0.3 and runs out during the wait. At zero, health drops below 100, the
        // starving message appears and both warnings show, thirst 5 included. Using the items in
        // pockets 1 and 2 then lifts hunger into 9 to 15 and thirst into 30 to 40, read from the
        // second stats.
        host.Save(new Dictionary<string, string> { ["velnotia_player_hunger"] = "0.3", ["velnotia_player_thirst"] = "5" });
        var starving = host.Run("wait 9;stats;show;tap InventoryButton;tap PocketSlot1;tap Use;wait 1;tap PocketSlot2;tap Use;stats");
        Assert.Equal(0f, Stat(starving, "Hunger"));
        Assert.True(Stat(starving, "Health") < 100f);
        Assert.Contains("StatsMessage/StatsMessageText: You are starving!", starving);
        Assert.Contains("VitalSigns/HungerWarning", starving);
        Assert.Contains("VitalSigns/ThirstWarning", starving);
        var hunger = Stat(starving, "Hunger", 1);
        var thirst = Stat(starving, "Thirst", 1);
        Assert.InRange(hunger, 9f, 15f);
        Assert.InRange(thirst, 30f, 40f);

        // The restarted run must read back the same vitals and health to the nearest unit, and no
        // hunger warning is shown.
        var restarted = host.Run("stats;show");
        Assert.Equal(hunger, Stat(restarted, "Hunger"), 0);
        Assert.Equal(thirst, Stat(restarted, "Thirst"), 0);
        Assert.Equal(Stat(starving, "Health", 1), Stat(restarted, "Health"), 0);
        Assert.DoesNotContain("HungerWarning", restarted);
    }

    [Fact]
    public void XpPastTheNeedRaisesTheLevelKeepsTheRestRefillsAndGivesPoints()
    {
        using var host = new HostRun();
        host.Save(new Dictionary<string, string> { ["velnotia_player_hunger"] = "40", ["velnotia_player_health"] = "50" });
        // The level 1 need is 19, so 19 XP fills the bar without levelling. Six more make 25, so
        // level 2 keeps the 6 left over against a need of 139, grants 2 learn points and refills
        // health, hunger and thirst to 100.
        var output = host.Run("xp 19;stats;xp 6;stats;show");
        Assert.Contains("Level 1, XP 19/19, LearnPoints 0, Health 50/100, Hunger 40", output);
        Assert.Contains("Level 2, XP 6/139, LearnPoints 2, Health 100/100, Hunger 100, Thirst 100", output);
        Assert.Contains("MessageDisplayer/Message: Level 2 reached!", output);
        Assert.Contains("LevelProgress/LevelLabel: Level 2", output);
        Assert.Contains("XpPopup/XpPopupValue: +6 XP", output);
        // The crafting gates read the saved level; it is there after a restart.
        Assert.Equal("2", host.Saved().GetValueOrDefault("velnotia_playerLevel"));
        Assert.Equal("2", host.Saved().GetValueOrDefault("velnotia_Total_learn_points"));
        Assert.Contains("Level 2, XP 6/139", host.Run("stats"));
    }

    [Fact]
    public void XpBoostMultipliesUntilItExpires()
    {
        using var host = new HostRun();
        host.Save(new Dictionary<string, string>
        {
            ["velnotia_player_xp_boost_factor"] = "2",
            ["velnotia_player_xp_boost_expired_date"] = Epoch(DateTime.UtcNow.AddHours(1)),
        });
        // 10 doubled is 20: one past the need of 19; the carried-over point is not doubled again.
        Assert.Contains("Level 2, XP 1/139", host.Run("xp 5;xp 5;stats"));

        // A boost that expired a second ago no longer doubles: 5 more XP on top of the carried 1
        // reads 6/139.
        host.Save(new Dictionary<string, string> { ["velnotia_player_xp_boost_expired_date"] = Epoch(DateTime.UtcNow.AddSeconds(-1)) });
        Assert.Contains("Level 2, XP 6/139", host.Run("xp 5;stats"));
    }

    [Fact]
    public void TheToolInHandFollowsTheMainToolSlotWhicheverSideTheDragStarts()
    {
        using var host = new HostRun();
        // Starting the drag on the main tool slot swaps it with pocket 0, so the StoneHatchet is
        // held. Moving it to pocket 3 then leaves no tool. Each "> drag" split piece carries the
        // stats printed after its drag.
        var output = host.Run("wait 1;tap InventoryButton;drag MainToolSlot0 PocketSlot0;stats;drag MainToolSlot0 PocketSlot3;stats");
        Assert.Contains("Tool StoneHatchet", output.Split("> drag")[1]);
        Assert.Contains("Tool none", output.Split("> drag")[2]);
    }

    [Fact]
    public void DraggingThePreviewModelTurnsIt()
    {
        using var host = new HostRun();
        // The anvil is left of the model on screen: the drag's "Mouse X" is negative, so the model turns to the right.
        var output = host.Run("tap InventoryButton;show PlayerModelFemale(Clone);drag PlayerModelFemale(Clone) Anvil;show PlayerModelFemale(Clone)");
        // The newline after "turned 0" makes this match only an exact 0, not a turn such as 0.5.
        Assert.Contains("PlayerModelFemale(Clone): active, at (0.00, 0.00, 0.00), turned 0\n", output);
        Assert.Contains("PlayerModelFemale(Clone): active, at (0.00, 0.00, 0.00), turned 166.3", output);
    }

    [Fact]
    public void TheCharacterScreensModelAndNicknameButtonFollowItsCanvas()
    {
        using var host = new HostRun();
        // Each show prints active or inactive, the position, the turn and any components that are
        // off. While the screen is open nothing is off. After closing, the model is inactive,
        // while the nickname button and its text stay active with their Button and TextMeshProUGUI
        // switched off.
        var parts = host.Run("tap InventoryButton;show PlayerModelFemale(Clone);show ChangeNameButton;show ChangeNameButtonText;" +
            "tap InventoryClose;show PlayerModelFemale(Clone);show ChangeNameButton;show ChangeNameButtonText").Split("> tap InventoryClose");
        Assert.Contains("PlayerModelFemale(Clone): active", parts[0]);
        Assert.DoesNotContain(", off ", parts[0]);
        Assert.Contains("PlayerModelFemale(Clone): inactive", parts[1]);
        Assert.Contains("ChangeNameButton: active, at (0.00, 0.00, 0.00), turned 0, off Button", parts[1]);
        Assert.Contains("ChangeNameButtonText: active, at (0.00, 0.00, 0.00), turned 0, off TextMeshProUGUI", parts[1]);
    }
}
