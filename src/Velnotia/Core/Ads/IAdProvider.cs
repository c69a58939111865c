using System;

namespace Velnotia.Core.Ads
{
    /// <summary>
    /// An ad network; created by name from the config (Velnotia.Ads.*).
    /// </summary>
    public interface IAdProvider
    {
        void Init();

        void ShowInterstitial(string tag);

        void ShowRewardedVideo(string tag, Action onSuccess, Action<string> onFail);
    }

    /// <summary>
    /// The places that ask for an ad; each name matches a tag of the config's enabledAdsTags.
    /// </summary>
    public enum AdTags
    {
        SceneLoaded,
        InventoryOpen,
        SettingsOpen,
        FreeCoins,
        DailyReward,
        PlayerDie,
        BuildingOpen,
        CraftingOpen,
    }
}
