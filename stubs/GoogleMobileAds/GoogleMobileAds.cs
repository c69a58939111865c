// Stand-in for GoogleMobileAds.Api (Google Mobile Ads Unity plugin, legacy API) and its Unity Ads mediation adapter: no ad network, ads load at once and play instantly.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        /// <summary>Stand-in only: the next RewardBasedVideoAd.Show() closes without a reward (as if playback failed); reset by EngineLoop.Reset.</summary>
        public static bool FailNext;

        static MobileAds() { UnityEngine.EngineLoop.OnReset += () => FailNext = false; }

        public static void Initialize(string appId) { AppId = appId; }

        /// <summary>The ads shown so far ("interstitial" or "rewarded"), as the network's impression log.</summary>
        public static readonly System.Collections.Generic.List<string> Impressions = new System.Collections.Generic.List<string>();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    /// <summary>Rewarded video singleton: LoadAd loads synchronously; Show raises OnAdOpening, OnAdRewarded, then OnAdClosed.</summary>
    public class RewardBasedVideoAd
    {
        /// <summary>A fresh singleton after each EngineLoop.Reset (a new app run), without the old listeners.</summary>
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        static RewardBasedVideoAd() { UnityEngine.EngineLoop.OnReset += () => Instance = new RewardBasedVideoAd(); }

        bool _loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (request == null || string.IsNullOrEmpty(adUnitId))
            {
                _loaded = false;
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
                return;
            }
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return _loaded; }

        public void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            var fail = MobileAds.FailNext;
            MobileAds.FailNext = false;
            MobileAds.Impressions.Add("rewarded");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            if (!fail) OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Interstitial: LoadAd loads synchronously; Show raises OnAdOpening then OnAdClosed.</summary>
    public class InterstitialAd
    {
        readonly string _adUnitId;
        bool _loaded, _destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { _adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            if (_destroyed || request == null || string.IsNullOrEmpty(_adUnitId))
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
                return;
            }
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return _loaded && !_destroyed; }

        public void Show()
        {
            if (!IsLoaded()) return;
            _loaded = false;
            MobileAds.Impressions.Add("interstitial");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { _destroyed = true; _loaded = false; }
    }
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    /// <summary>Unity Ads mediation adapter settings.</summary>
    public static class UnityAds
    {
        /// <summary>Last consent passed on (null until set).</summary>
        public static bool? GDPRConsent { get; private set; }

        public static void SetGDPRConsentMetaData(bool consent) { GDPRConsent = consent; }
    }
}
