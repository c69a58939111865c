/*
 * Checks the game's start-up two ways: through a host that runs scripted commands and returns
 * their console output, and through the in-process engine loop. The config tests serve JSON
 * through --serve-config or an HTTP server. They then read the cached model file in the host's
 * data directory to see which body was kept. The in-process tests share static state (the GameBoot
 * boot, AppModel, the recorded ad impressions and analytics events, Debug.isDebugBuild), so each
 * one clears what it reads and puts back the console writer, data directory or debug flag it
 * changed.
 */
using System.IO;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Velnotia;
using Velnotia.Core;
using Velnotia.Core.Ads;
using Velnotia.Core.DevMode;
using Velnotia.Storage;
using Xunit;

public class BootTests
{
    /// <summary>
    /// Writes the JSON to served.json in the given folder and returns the path for --serve-config;
    /// a second call in the same folder overwrites the earlier body.
    /// </summary>
    private static string Config(string dir, string json)
    {
        var path = Path.Combine(dir, "served.json");
        File.WriteAllText(path, json);
        return path;
    }

    [Fact]
    public void FirstStartUsesBuiltInConfigThenFetchCachesItAndARefusedBodyKeepsTheCache()
    {
        using var host = new HostRun();
        var builtIn = File.ReadAllText("Resources/GameState.json");

        // The served file sits in a fresh temp folder, so the data directory holds no model yet,
        // and the text before "Path:" must show no "Load from" line.
        var first = host.Run("wait 2", "--serve-config", Config(Directory.CreateTempSubdirectory("velnotia-served").FullName, builtIn));
        Assert.DoesNotContain("Load from", first.Split("Path:")[0]);
        Assert.Contains("Path: " + host.DataDir, first);
        var model = Path.Combine(host.DataDir, "model");
        // The cached bytes are kept to compare after the refused runs; they must not contain the
        // text storeProducts.
        var cached = File.ReadAllBytes(model);
        Assert.DoesNotContain("storeProducts", System.Text.Encoding.UTF8.GetString(cached));

        // This time served.json is placed in the data directory itself; the HTML body is refused
        // as corrupted, the earlier model is loaded and it is left byte for byte.
        var refused = host.Run("wait 2", "--serve-config", Config(host.DataDir, "<html>busy</html>"));
        Assert.Contains("Load from " + model, refused);
        Assert.Contains("Downloaded json is corrupted", refused);
        Assert.Equal(cached, File.ReadAllBytes(model));

        // An HTTP error is refused even when its body is JSON.
        var busy = new ConfigServer.ConfigHttpServer("{\"adConfig\":null}", 503);
        // Start returns the address passed as --api-server; the server is stopped once the run has
        // returned.
        var failed = host.Run("wait 2", "--api-server", busy.Start());
        busy.Stop();
        Assert.Contains("error: HTTP/1.1 503", failed);
        Assert.Equal(cached, File.ReadAllBytes(model));
    }

    [Fact]
    public void AServedChangeOfTheAdAndAnalyticsProviderRunsInTheSameSession()
    {
        using var host = new HostRun();
        // The three replacements switch the Android ad and analytics providers to the dummy ones
        // and put a dummy analytics entry with key Key2 first, so the providers' own log lines
        // show the served config took effect in the run that fetched it.
        var served = File.ReadAllText("Resources/GameState.json")
            .Replace("\"currentProviderAndroid\":\"AdmobAdsProvider\"", "\"currentProviderAndroid\":\"DummyAdsProvider\"")
            .Replace("\"currentProviderAndroid\":\"FirebaseProvider\"", "\"currentProviderAndroid\":\"DummyAnalyticsProvider\"")
            .Replace("\"anProvidersAndroid\":[", "\"anProvidersAndroid\":[{\"name\":\"DummyAnalyticsProvider\",\"key\":\"Key2\"},");
        var output = host.Run("wait 2", "--serve-config", Config(host.DataDir, served));
        Assert.Contains("[DummyAdsProvider] Init", output);
        Assert.Contains("[DummyAnalyticsProvider] Key: Key2", output);
    }

    [Fact]
    public void AStartWithAnAnalyticsProviderThisPlatformLacksStillPlays()
    {
        using var host = new HostRun();
        var served = File.ReadAllText("Resources/GameState.json")
            .Replace("\"currentProviderAndroid\":\"FirebaseProvider\"", "\"currentProviderAndroid\":\"NoSuchProvider\"");
        // The first run fetches a config naming an analytics provider that does not exist; the
        // second run logs that its type under Velnotia.Analytics is missing, yet skipping the
        // tutorial still works and saves velnotia_show_tutorial as 0.
        host.Run("wait 2", "--serve-config", Config(host.DataDir, served));
        var next = host.Run("tap TutorialSkip;show");
        Assert.Contains("Provider type not found: Velnotia.Analytics.NoSuchProvider", next);
        // Index 1 is the text after the "> show" echo, so tutorial text printed before it does not
        // count.
        Assert.DoesNotContain("TutorialIntro", next.Split("> show")[1]);
        Assert.Equal("0", host.Saved()["velnotia_show_tutorial"]);
    }

    [Fact]
    public void AdsFollowTheTagScheduleAndANetworkErrorIsRetriedAtTheNextSceneLoad()
    {
        GameBoot.Ensure();
        var impressions = GoogleMobileAds.Api.MobileAds.Impressions;
        impressions.Clear();
        // With the built-in schedule SettingsOpen has time 8, so only its eighth request shows an
        // interstitial: the count stays 0 for i = 1 to 7 and becomes 1 at i = 8.
        for (var i = 1; i <= 8; i++)
        {
            AppModel.AdController.ShowInterstitial(AdTags.SettingsOpen);
            Assert.Equal(i == 8 ? 1 : 0, impressions.Count);
        }
        // InventoryOpen adds no impression, so the single one from SettingsOpen remains.
        AppModel.AdController.ShowInterstitial(AdTags.InventoryOpen);
        Assert.Single(impressions);

        string failure = null;
        var rewarded = false;
        // The rewarded callback runs only after a frame of the engine loop; FailNext makes the
        // next video fail, and the failure callback then gets "_Close".
        AppModel.AdController.ShowRewardedVideo(AdTags.FreeCoins, () => rewarded = true, reason => failure = reason);
        EngineLoop.Frame();
        Assert.True(rewarded);
        GoogleMobileAds.Api.MobileAds.FailNext = true;
        AppModel.AdController.ShowRewardedVideo(AdTags.FreeCoins, () => { }, reason => failure = reason);
        EngineLoop.Frame();
        Assert.Equal("_Close", failure);

        var updated = 0;
        AppModel.OnModelUpdated += () => updated++;
        // Pointing the API server at port 9 on localhost makes the fetch in AppModel.Init fail;
        // the console is captured to find the server error and restored before the checks, and
        // OnModelUpdated must not fire.
        AppModel.GameState.OutGameConfig.ApiServer = "http://127.0.0.1:9";
        var log = new StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        AppModel.Init();
        EngineLoop.Run(1f);
        System.Console.SetOut(console);
        Assert.Equal(0, updated);
        Assert.Contains("Server [http://127.0.0.1:9] error", log.ToString());

        // The served config lowers SettingsOpen's time from 8 to 2; loading a new scene retries
        // the fetch, which now fires OnModelUpdated once and writes the model file.
        var served = File.ReadAllText("Resources/GameState.json").Replace("{\"name\":\"SettingsOpen\",\"time\":8}", "{\"name\":\"SettingsOpen\",\"time\":2}");
        var server = new ConfigServer.ConfigHttpServer(served);
        AppModel.GameState.OutGameConfig.ApiServer = server.Start();
        SceneManager.RegisterScene("Next", () => { });
        SceneManager.LoadScene("Next");
        EngineLoop.Run(1f);
        server.Stop();
        Assert.Equal(1, updated);
        Assert.True(File.Exists(Path.Combine(GameBoot.DataDir, "model")));

        // With time 2, four SettingsOpen requests give two interstitials; only interstitial
        // entries are compared.
        impressions.Clear();
        for (var i = 0; i < 4; i++)
        {
            AppModel.AdController.ShowInterstitial(AdTags.SettingsOpen);
        }
        Assert.Equal(new[] { "interstitial", "interstitial" }, impressions.Where(x => x == "interstitial"));
    }

    [Fact]
    public void AnalyticsEventsAreCleanedAndCutAndConsentSwitchesCollection()
    {
        GameBoot.Ensure();
        FirebaseAnalytics.Events.Clear();
        // The craft name loses its spaces, its brackets and hyphen become underscores and it is
        // cut short, as the expected "craft_BigStone_old__Hatchetwithaver" shows.
        AppModel.AnalyticsController.Shop(true);
        AppModel.AnalyticsController.CraftItem("Big Stone (old)-Hatchet with a very long name");
        Assert.Equal(new[] { "shopOpen", "craft_BigStone_old__Hatchetwithaver" }, FirebaseAnalytics.Events.Select(e => e.Name));

        // Consent off turns analytics collection off, and consent on turns it back on.
        RpgData.Consent.Set(false);
        Assert.False(FirebaseAnalytics.CollectionEnabled);
        RpgData.Consent.Set(true);
        Assert.True(FirebaseAnalytics.CollectionEnabled);
    }

    [Fact]
    public void PersistedValuesSurviveARestart()
    {
        GameBoot.Ensure();
        var dir = System.IO.Directory.CreateTempSubdirectory("velnotia-prefs").FullName;
        // Resetting onto a fresh folder, setting coins and resetting again shows that a new
        // PersistedValue with default 100 reads 150 back; the last reset returns to the boot data
        // directory for the other tests.
        EngineLoop.Reset(dir, false);
        RpgData.Coins.Set(150);
        EngineLoop.Reset(dir, false);
        Assert.Equal(150, new PersistedValue<int>("velnotia_player_coins", 100).Get());
        EngineLoop.Reset(GameBoot.DataDir, false);
    }

    [Fact]
    public void DevFeaturesFollowTheSettingsOnlyInADeveloperBuild()
    {
        // Outside a developer build NoAds is off and the cross-promo URL uses the promo server's
        // android path. In a developer build NoAds is on and UseDevServer stays off. The flag is
        // shared, so it is set back to false at the end.
        Debug.isDebugBuild = false;
        Assert.False(DevModeController.IsFeatureEnabled(DevModeFeature.NoAds));
        Assert.StartsWith("http://promo-server.example/crossPromo/android/", Api.CrossPromoUrl);

        Debug.isDebugBuild = true;
        Assert.True(DevModeController.IsFeatureEnabled(DevModeFeature.NoAds));
        Assert.False(DevModeController.IsFeatureEnabled(DevModeFeature.UseDevServer));
        Debug.isDebugBuild = false;
    }
}
