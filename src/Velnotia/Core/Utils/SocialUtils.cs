using UnityEngine;

namespace Velnotia.Core.Utils
{
    /// <summary>Opens the game's store page, social pages and support mail.</summary>
    public static class SocialUtils
    {
        public static void OpenRateUs()
        {
#if UNITY_IOS
            Application.OpenURL("itms-apps://itunes.apple.com/app/id" + AppModel.GameState.OutGameConfig.AppleId);
#else
            Application.OpenURL("market://details?id=" + AppModel.GameState.OutGameConfig.BundleId);
#endif
        }

        public static void OpenFb()
        {
            Application.OpenURL("https://studio.example/facebook");
        }

        public static void OpenVk()
        {
            Application.OpenURL("https://studio.example/vk");
        }

        public static void SendEmail()
        {
            Application.OpenURL("mailto:support@studio.example");
        }
    }
}
