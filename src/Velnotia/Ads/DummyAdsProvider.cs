/*
 * Implements the ad provider interface without showing any ads: each call is logged in cyan at
 * full log level.
 */
namespace Velnotia.Ads {
    using System;
    using Velnotia.Core.Ads;
    using UnityEngine;

    public class DummyAdsProvider :  IAdProvider
    {
        private static UnityLogger.ILog Log;

        static DummyAdsProvider()
        {
            Log = UnityLogger.LogManager.GetLogger("DummyAdsProvider");
            Log.Color = Color.cyan;
            Log.Level = UnityLogger.LogLevel.ALL;
        }

        public void Init()
        {
            Log.Info("Init");
        }

        public void ShowInterstitial(string tag)
        {
            Log.InfoF("ShowInterstitial {0}", tag);
        }

        public void ShowRewardedVideo(string tag, Action onSuccess, Action<string> onFail)
        {
            Log.InfoF("ShowRewardedVideo tag: {0}", tag);
            // A rewarded request reports success at once and onFail is never called, so callers
            // are always granted the reward.
            onSuccess.TryInvoke();
        }
    }
}
