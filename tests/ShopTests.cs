/*
 * Checks the shop, the inbox, the settings and the rate-us prompt. Most tests run command scripts
 * on a HostRun and split the output at each echoed show; each part also holds the logs of the
 * commands after that show. Other tests run in the test process through InScene, which builds the
 * inventory and shop parts on the booted game and gives the body a function that runs one script
 * and returns only its console text. Those tests set hooks such as TestPays or FailNext before a
 * run and read or restore RpgData directly. Some tests write a changed copy of
 * Resources/GameState.json and pass it with --serve-config, and the following launch uses it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UltimateSurvival;
using Velnotia.Shop;
using Velnotia.Storage;
using Xunit;

public class ShopTests
{
    [Fact]
    public void ShopOpensFromTheCoinsLabelAndAnUnpaidPurchaseOffersRetryWhileCancelIsReported()
    {
        using var host = new HostRun();
        // CoinsLabel opens the shop on the Money tab. The inbox tab is visited, and OfferMoney1 is
        // tapped without payment. Ok on its question fails into a retry dialog that Cancel
        // dismisses. OfferMoney2's dialog is then closed through DialogBackground.
        var shown = host.Run("wait 1;tap CoinsLabel;show;tap TabInbox;tap TabMoney;tap OfferMoney1;show;" +
                             "tap OkCancelWindowOk;show;tap OkCancelWindowCancel;tap OfferMoney2;tap DialogBackground;show");
        // parts[1] is the first shop view. parts[2] runs from the first offer's question through
        // its Ok. parts[3] covers the retry dialog and the taps up to the final show.
        var parts = shown.Split("> show");
        // The Money tab, with its active offers only; the inbox tab counts the three first-start entries.
        Assert.Contains("OfferMoney1/OfferMoney1Title: 50 Coins", parts[1]);
        Assert.Contains("OfferMoney4/OfferMoney4Count: 750", parts[1]);
        Assert.DoesNotContain("OfferMoney5", parts[1]);
        Assert.DoesNotContain("OfferBest1", parts[1]);
        Assert.Contains("TabInboxBadge/TabInboxBadgeCount: 3", parts[1]);
        // Seen, the inbox's entries are no longer new; an offer asks first.
        Assert.DoesNotContain("TabInboxBadge", parts[2]);
        Assert.Contains("OkCancelWindow/OkCancelWindowTitle: 50 Coins", parts[2]);
        // The declined payment is logged after the Ok tap, which falls inside parts[2] because
        // that part runs to the next show.
        Assert.Contains("[FirebaseAnalytics] shopFailMoney1PaymentDeclined()", parts[2]);
        Assert.Contains("OkCancelWindow/OkCancelWindowTitle: Purchase failed", parts[3]);
        Assert.Contains("OkCancelWindowOk/OkCancelWindowOkText: Retry", parts[3]);
        Assert.Contains("[FirebaseAnalytics] shopFailMoney2_Cancel()", parts[3]);
        // The balance still reads 100, so neither the failed purchase nor the cancelled one
        // granted coins.
        Assert.Contains("CoinsLabel/Coins: 100", parts[4]);
        Assert.DoesNotContain("OkCancelWindow", parts[4]);
    }

    [Fact]
    public void TheFreeVideoGrantsItsRewardThenCoolsDownFifteenMinutes()
    {
        using var host = new HostRun();
        // The video grants Money1's reward, which takes the coins from 100 to 150. The third part
        // then shows that a second tap during the cooldown opened no dialog.
        var shown = host.Run("wait 1;tap ShopButton;show;tap OfferVideo;tap OkCancelWindowOk;wait 1;show;tap OfferVideo;show");
        var parts = shown.Split("> show");
        Assert.Contains("OfferVideo/OfferVideoPrice: Free", parts[1]);
        Assert.Contains("[StoreHelper] Reward of Money1", parts[1]);
        Assert.Contains("CoinsLabel/Coins: 150", parts[2]);
        // The pattern accepts 00:14:50 to 00:14:59, which leaves room for the second waited plus
        // frame time.
        Assert.Matches("OfferVideoTimerGroup/OfferVideoTimer: 00:14:5[0-9]", parts[2]);
        Assert.DoesNotContain("OfferVideoPrice", parts[2]);
        // parts[2] runs to the next show, so it holds the timer failure logged by the second
        // OfferVideo tap.
        Assert.Contains("[FirebaseAnalytics] shopFailVideo_Timer()", parts[2]);
        Assert.DoesNotContain("OkCancelWindow", parts[3]);
    }

    [Fact]
    public void AnOfferItemMissingFromTheItemDatabaseLeavesOnlyItsCellsPictureEmpty()
    {
        using var host = new HostRun();
        var path = Path.Combine(host.DataDir, "served.json");
        // Renames the Cleaver entry that comes before a Backpack in an offer's item list to a name
        // the item database lacks. The Backpack entry after it stays unchanged.
        File.WriteAllText(path, File.ReadAllText("Resources/GameState.json").Replace(
            "{\"itemName\":\"Cleaver\",\"itemCount\":1},{\"itemName\":\"Backpack\"", "{\"itemName\":\"GoldenCleaver\",\"itemCount\":1},{\"itemName\":\"Backpack\""));
        // This launch only fetches the served config, and the shop is checked in the next launch.
        host.Run("wait 2", "--serve-config", path);
        var shown = host.Run("wait 1;tap ShopButton;tap TabBest;show");
        // Grid2, the renamed item, still shows its count of 1 but prints no picture line. Grid3's
        // Backpack keeps its picture.
        Assert.Contains("OfferBest2Grid2/OfferBest2Grid2Count: 1", shown);
        Assert.DoesNotContain("OfferBest2Grid/OfferBest2Grid2:", shown);
        Assert.Contains("OfferBest2Grid3/OfferBest2Grid3Count: 1", shown);
        Assert.Contains("OfferBest2Grid/OfferBest2Grid3: [Backpack]", shown);
    }

    [Fact]
    public void InboxEntriesGoToTheInventoryUntilItIsFullAndAPackRollsItsItemsIntoTheInbox()
    {
        using var host = new HostRun();
        // Inbox1 is taken twice, Inbox0's pack is opened from the pack opener, and wait 8 lets the
        // opening finish before the show.
        var shown = host.Run("wait 1;give Stone 4;tap ShopButton;tap TabInbox;show;tap Inbox1Take;tap Inbox1Take;show;tap Inbox0Take;tap PackOpen;wait 8;show");
        var parts = shown.Split("> show");
        Assert.Contains("Inbox0/Inbox0Desc: Simple Pack", parts[1]);
        Assert.Contains("Inbox0Take/Inbox0TakeText: Open", parts[1]);
        Assert.Contains("Inbox1/Inbox1Count: 300", parts[1]);
        // The start items and the given stones leave four free pocket slots: 64 logs each take 256; the rest stays, and the next take finds the inventory full.
        Assert.Contains("Inbox1/Inbox1Count: 44", parts[2]);
        Assert.Contains("[InboxItemView] OnTakeAction added false", parts[1]);
        // The opener shows the Simple Pack with a count of 0 left. The rolled items appear as new
        // inbox entries such as Inbox3, and Inbox0 is gone.
        Assert.Contains("PackOpenerCanvas/PackTitle: Simple Pack", parts[3]);
        Assert.Contains("PackOpenerCanvas/PackCount: 0", parts[3]);
        Assert.Contains("PackBuy/PackBuyText: Buy more", parts[3]);
        Assert.DoesNotContain("Inbox0", parts[3]);
        Assert.Contains("Inbox3/Inbox3Count:", parts[3]);

        // After a restart, the four full stacks of Log are still in the pockets. The inbox keeps
        // the 44 left over and the rolled entry, so all of them were saved.
        var restarted = host.Run("wait 1;tap InventoryButton;tap ShopButton;tap TabInbox;show");
        Assert.Equal(4, restarted.Split('\n').Count(l => l.Contains("/Icon: [Log]")));
        Assert.Contains("Inbox1/Inbox1Count: 44", restarted);
        Assert.Contains("Inbox3/Inbox3Count:", restarted);
    }

    [Fact]
    public void APackWithFewerCommonItemsThanSlotsGrantsOneOfItsOwnAtEachOpen()
    {
        using var host = new HostRun();
        var path = Path.Combine(host.DataDir, "served.json");
        File.WriteAllText(path, Regex.Replace(File.ReadAllText("Resources/GameState.json"),
            "(\"name\":\"SimplePack\",\"commonItems\":)\\[[^\\]]*\\]", "$1[{\"itemName\":\"Log\",\"itemCount\":9}]"));
        host.Run("wait 2", "--serve-config", path);
        // Saves an inbox with one entry of six SimplePack under the inbox_inventory key before the
        // next launch reads it.
        host.Save(new Dictionary<string, string> { ["inbox_inventory"] = "[{\"Id\":0,\"itemName\":\"SimplePack\",\"itemCount\":6,\"gameSku\":\"Best1\"}]" });
        // Four common slots, one common item: each of the six opens grants it.
        host.Run("wait 1;tap ShopButton;tap TabInbox;tap Inbox0Take" + string.Concat(Enumerable.Repeat(";tap PackOpen;wait 8", 6)));
        // Six saved entries of nine Log mean that each of the six opens added the common item
        // once.
        Assert.Equal(6, Regex.Matches(host.Saved()["inbox_inventory"], "\"itemName\":\"Log\",\"itemCount\":9").Count);
    }

    [Fact]
    public void SettingsSwitchLanguageKeepAMovedSensitivityDeclineConsentAndOpenTheLinks()
    {
        using var host = new HostRun();
        // Picks Deutsch, moves the sensitivity to 1.5 and closes settings. It then reopens
        // settings and declines consent with Cancel, confirms the next dialog and taps the four
        // link buttons.
        var shown = host.Run("wait 1;tap SettingsButton;pick SettingsLanguage Deutsch;show;slide SettingsSensitivity 1.5;tap SettingsClose;" +
                             "tap SettingsButton;tap SettingsConsent;tap OkCancelWindowCancel;show;tap OkCancelWindowOk;tap ShopButton;" +
                             "tap SettingsFacebook;tap SettingsVk;tap SettingsEmail;tap SettingsPrivacy;tap OkCancelWindowOk");
        var parts = shown.Split("> show");
        Assert.Contains("SettingsCanvas/SettingsTitle: Einstellungen", parts[1]);
        // Declining consent leads to a No data collected dialog, and its Ok opens the privacy URL
        // named by DataPrivacy.
        Assert.Contains("OkCancelWindow/OkCancelWindowTitle: No data collected", parts[2]);
        Assert.Contains("OpenURL: " + UnityEngine.Analytics.DataPrivacy.PrivacyUrl, parts[2]);
        // parts[2] runs to the end of the script, so no analytics line is written once consent is
        // declined.
        Assert.DoesNotContain("[FirebaseAnalytics]", parts[2]);
        Assert.Contains("OpenURL: https://studio.example/facebook", parts[2]);
        Assert.Contains("OpenURL: https://studio.example/vk", parts[2]);
        Assert.Contains("OpenURL: mailto:support@studio.example", parts[2]);
        Assert.Contains("OpenURL: https://studio.example/policy/privacypolicy.htm", parts[2]);

        // After a restart: the language stays and the dropdown shows it, so English can be picked again; the moved
        // sensitivity was kept, an unmoved one is not written over it.
        var restarted = host.Run("wait 1;tap SettingsButton;tap SettingsClose;tap SettingsButton;show;pick SettingsLanguage English;show");
        // Right after the restart the title is still German. Picking English then brings back
        // Settings, so the dropdown shows the stored language.
        Assert.Contains("SettingsCanvas/SettingsTitle: Einstellungen", restarted.Split("> show")[1]);
        Assert.Contains("SettingsCanvas/SettingsTitle: Settings", restarted.Split("> show")[2]);
        // Reads the stored prefs file directly to check the kept sensitivity and the declined
        // consent.
        var prefs = File.ReadAllText(Path.Combine(host.DataDir, "ObscuredPrefs.json"));
        Assert.Matches("\"velnotia_player_controls_sens\": \"1.5\"", prefs);
        Assert.Matches("\"velnotia_consent\": \"0\"", prefs);
    }

    [Fact]
    public void APaidPurchaseGrantsItsRewardBeforeTheSuccessText()
    {
        InScene(run =>
        {
            // Balances are taken relative to the coins at the start, since RpgData is shared by
            // the in-process tests.
            var before = RpgData.Coins.Get();
            var coinsWhenPurchased = -1;
            // Records the coins at the moment the success event fires, which shows that the reward
            // was added before the event.
            Action purchased = () => coinsWhenPurchased = RpgData.Coins.Get();
            Velnotia.Core.AppModel.Store.OnProductPurchaseSuccess += purchased;
            // Makes the purchase in the next run pay; it is set again before each later purchase.
            StandardPurchasingModule.TestPays = true;
            var shown = run("tap CoinsLabel;tap OfferMoney1;tap OkCancelWindowOk;show");
            // Unsubscribes right after the run so that the handler does not fire on the later
            // purchases.
            Velnotia.Core.AppModel.Store.OnProductPurchaseSuccess -= purchased;
            Assert.Equal(before + 50, coinsWhenPurchased);
            Assert.Contains("OkWindow/OkWindowDesc: You got 50 coins.", shown);
            Assert.Contains("CoinsLabel/Coins: " + (before + 50), shown);
            Assert.Contains("[FirebaseAnalytics] shopPurchaseMoney1()", shown);
            // A paid pack goes to the inbox.
            StandardPurchasingModule.TestPays = true;
            run("tap OkWindowOk;tap TabBest;tap OfferBest1;tap OkCancelWindowOk");
            Assert.Equal("SimplePack", ShopController.I.GetLastItem().ItemName);
            // A paid XP boost sets its factor and expiry.
            var (factor, expiry) = (RpgData.BoostFactor.Get(), RpgData.XpBoostExpiredDate);
            StandardPurchasingModule.TestPays = true;
            shown = run("tap OkWindowOk;tap TabExperience;tap OfferExperience1;tap OkCancelWindowOk;show");
            Assert.Contains("OkWindow/OkWindowDesc: Experience x2 for 1 d 0 h 0 min.", shown);
            Assert.Equal(2f, RpgData.BoostFactor.Get());
            // The expiry must fall between 23.9 hours and one day from now, which matches the one
            // day the window names.
            Assert.InRange(RpgData.XpBoostExpiredDate, DateTime.UtcNow.AddHours(23.9), DateTime.UtcNow.AddDays(1));
            // Restores the boost values so that later in-process tests start from the old ones.
            RpgData.BoostFactor.Set(factor);
            RpgData.XpBoostExpiredDate = expiry;
            Assert.False(ShopController.I.Take(new InboxItemDto(999, "Log", 1, "")));
        });
    }

    [Fact]
    public void AFailedVideoShowsItsMessageAndGrantsNothing()
    {
        InScene(run =>
        {
            var before = RpgData.Coins.Get();
            // Makes the next video fail, so the offer stays Free and the coins are unchanged.
            GoogleMobileAds.Api.MobileAds.FailNext = true;
            var shown = run("tap ShopButton;tap OfferVideo;tap OkCancelWindowOk;wait 1;show");
            Assert.Contains("OkWindow/OkWindowDesc: The video could not be shown. Try again later.", shown);
            Assert.Contains("OfferVideo/OfferVideoPrice: Free", shown);
            Assert.Equal(before, RpgData.Coins.Get());
        });
    }

    [Fact]
    public void RateUsShowsEveryFewLevelsOncePerRunAndRatingOpensTheStorePage()
    {
        using var host = new HostRun();
        // Level 3, then 5 (the config's RateUsLevel), then past 10 in the first run; past 15, then 20 after restarts.
        var shown = host.Run("wait 1;xp 300;show;xp 600;show;tap RateUsCancel;xp 2500;stats;show");
        var parts = shown.Split("> show");
        // Level 3 shows no prompt, level 5 shows it and it is cancelled, and passing level 10 in
        // the same run shows nothing more.
        Assert.DoesNotContain("RateUsTitle", parts[1]);
        Assert.Contains("RateUsCanvas/RateUsTitle: Enjoying the game?", parts[2]);
        Assert.Contains("[FirebaseAnalytics] rateUsCancel()", parts[2]);
        Assert.Contains("Level 10,", parts[2]);
        Assert.DoesNotContain("RateUsTitle", parts[3]);

        // In the second launch the prompt shows again, RateUsRate opens the store page, and the
        // prompt is gone in the next show.
        var rated = host.Run("wait 1;xp 2700;show;tap RateUsRate;show");
        Assert.Contains("RateUsCanvas/RateUsTitle: Enjoying the game?", rated.Split("> show")[1]);
        Assert.Contains("OpenURL: market://details?id=com.velnotia.game", rated);
        Assert.DoesNotContain("RateUsTitle", rated.Split("> show")[2]);
        // A third launch that reaches level 20 shows no prompt.
        var third = host.Run("wait 1;xp 2500;stats;show");
        Assert.Contains("Level 20,", third);
        Assert.DoesNotContain("RateUsTitle", third);
    }

    [Fact]
    public void RateUsShowsAfterABuildingIsPlacedAndThePlanClosed()
    {
        InScene(run =>
        {
            var player = GameController.LocalPlayer;
            player.PlaceObject.Send();
            // The tryer accepts every Try, so the test opens the plan with Try(true) and closes it
            // with Try(false) directly.
            player.OpenBuildingPlan.SetTryer(_ => true);
            player.OpenBuildingPlan.Try(true);
            // A placement with the plan only opened shows nothing yet.
            Assert.DoesNotContain("RateUsTitle", run("show"));
            player.OpenBuildingPlan.Try(false);
            // The plan closes without a new placement since the last one was counted, so nothing
            // shows.
            Assert.DoesNotContain("RateUsTitle", run("show"));
            player.PlaceObject.Send();
            player.OpenBuildingPlan.Try(false);
            // Placing and then closing the plan brings up the prompt.
            Assert.Contains("RateUsCanvas/RateUsTitle: Enjoying the game?", run("show"));
        });
    }

    /// <summary>
    /// In the test process: the scene's inventory and shop parts built on the booted game (a new run of the
    /// game's scene), typed commands run on it; afterwards its objects are gone and the coins are as before.
    /// </summary>
    internal static void InScene(Action<Func<string, string>> body)
    {
        GameBoot.Ensure();
        var coins = RpgData.Coins.Get();
        // Snapshots the root objects so that the finally block destroys only what the scene build
        // and the body added.
        var before = EngineLoop.Roots.ToList();
        var output = new StringWriter();
        var console = Console.Out;
        // Console output goes to the writer, so each script run can return its own text.
        Console.SetOut(output);
        try
        {
            // Builds the inventory and shop parts in one load, then runs 0.2 seconds before the
            // body starts.
            EngineLoop.Load(() => { SceneInventory.Build(); SceneShop.Build(); });
            EngineLoop.Run(0.2f);
            var commands = new Commands(output);
            body(script =>
            {
                // Clears what earlier scripts wrote, so each call returns only its own output.
                output.GetStringBuilder().Clear();
                foreach (var line in script.Split(';')) commands.Run(line);
                return output.ToString();
            });
        }
        finally
        {
            // The console is restored first, so it is back even when an assertion in the body
            // throws.
            Console.SetOut(console);
            foreach (var go in EngineLoop.Roots.Except(before)) UnityEngine.Object.Destroy(go);
            // Unity applies Destroy at the end of a frame, so one frame is run to complete it
            // before the coins are reset.
            EngineLoop.Frame();
            RpgData.Coins.Set(coins);
        }
    }

    [Fact]
    public void TheShopBadgeCountsTheFreeVideoAndTheUnseenInboxOnceAcrossRestarts()
    {
        using var host = new HostRun();
        // The 4 is the free video plus the three inbox entries that the inbox tab counts.
        Assert.Contains("ShopButtonBadgeCount: 4", host.Run("wait 1;show"));
        // The second launch still shows 4 because nothing has been seen. Opening the shop and its
        // inbox tab marks the entries as seen, so the third launch shows only 1.
        var restarted = host.Run("wait 1;show;tap ShopButton;show;tap TabInbox");
        Assert.Contains("ShopButtonBadgeCount: 4", restarted);
        Assert.Contains("TabBestBadge/TabBestBadgeCount: 1", restarted);
        Assert.Contains("TabInboxBadge/TabInboxBadgeCount: 3", restarted);
        Assert.Contains("ShopButtonBadgeCount: 1", host.Run("wait 1;show"));
    }
}
