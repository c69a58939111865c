/*
 * Serves interstitial and rewarded video ads through the Google Mobile Ads SDK and passes consent
 * on to Unity Ads mediation. Init reads the app key and ad unit ids from the Android provider
 * config entry named AdmobAdsProvider, initializes the SDK, applies consent and follows its
 * changes, subscribes to the shared rewarded-video instance and preloads one ad of each kind.
 * After each ad closes a new one is requested, so a show call succeeds only once that preload has
 * finished. The callbacks passed to ShowRewardedVideo are kept in fields and answered later from
 * SDK events through the main-thread queue.
 */
namespace Velnotia.Ads {
    using Velnotia.Core;
    using static Velnotia.Core.AppModel;
    using Velnotia.Core.Ads;
    using Velnotia.Core.Dto.Ads;
    using Velnotia.Core.Utils;
    using GoogleMobileAds.Api;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using GoogleMobileAds.Api.Mediation.UnityAds;
    using UnityEngine;
    using Storage;

    public class AdmobAdsProvider : IAdProvider {
        private string _appKey;
        private string _rewardUnitId;
        private string _interstitialUnitId;

        private RewardBasedVideoAd rewardBasedVideo;
        private InterstitialAd interstitial;
        private Action _onRewardedVideoSuccess;
        private Action<string> _onRewardedVideoFail;
        /// <summary>
        /// Set by the reward event and cleared at each ShowRewardedVideo call; the close handler
        /// reads it to decide whether the fail callback is due.
        /// </summary>
        private bool _rewarded = false;

        public void Init()
        {
            _appKey = string.Empty;

            var providerName = "AdmobAdsProvider";
            // First throws if the config has no Android provider with this name.
            var provider = GameState.AdConfig.ProvidersManager.AdProvidersAndroid.First(s => s.Name == providerName);
            foreach (var identifier in provider.Identifiers)
            {
                switch (identifier.Name)
                {
                    // Only this identifier name is recognized; if several entries carry it, the
                    // last one wins, and other names are logged and skipped.
                    case "AdmobAdsProviderId":
                        {
                            _appKey = identifier.Identifier;
                            _interstitialUnitId = identifier.InterstitialUnitId;
                            _rewardUnitId = identifier.RewardedUnitId;
                            break;
                        }
                    default:
                        {
                            UnityLogger.Log.Err("WRONG ID NAME: " + identifier.Name);
                            break;
                        }
                }
            }

            MobileAds.Initialize(_appKey);
            // Called once directly so that current consent is applied, since the listener only
            // reacts to later changes.
            On_ConsentChanged();
            RpgData.Consent.AddChangeListener(On_ConsentChanged);
            

            this.rewardBasedVideo = RewardBasedVideoAd.Instance;
            this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
            this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;

            this.RequestRewardBasedVideo();

            this.RequestInterstitialVideo();
        }

        private void On_ConsentChanged()
        {
            UnityAds.SetGDPRConsentMetaData(RpgData.Consent.Get());
        }

        private void RequestRewardBasedVideo()
        {
            AdRequest request = new AdRequest.Builder().Build();
            this.rewardBasedVideo.LoadAd(request, this._rewardUnitId);
        }

        private void RequestInterstitialVideo()
        {
            // The previous interstitial object is destroyed before a fresh one is created,
            // subscribed and loaded.
            if (interstitial != null)
            {
                this.interstitial.Destroy();
            }

            this.interstitial = new InterstitialAd(this._interstitialUnitId);
            // Called when the ad is closed.
            this.interstitial.OnAdClosed += this.HandleInterstitialVideoClosed;
            AdRequest request = new AdRequest.Builder().Build();
            this.interstitial.LoadAd(request);
        }

        public void HandleInterstitialVideoClosed(object sender, EventArgs args)
        {
            this.RequestInterstitialVideo();
        }

        public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {

            // A close with no reward before it reports failure with the _Close reason; the
            // callback is queued to the main thread instead of being called directly, because SDK
            // events may arrive on another thread.
            if (!this._rewarded && this._onRewardedVideoFail != null) {
                CoroutineLauncher.Instance.EnqueueToMainThread(ActionWrapper(this._onRewardedVideoFail, "_Close"));
            }

            // The next rewarded video is requested whether or not the reward was earned.
            this.RequestRewardBasedVideo();
        }

        public void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
            this._rewarded = true;
            CoroutineLauncher.Instance.EnqueueToMainThread(ActionWrapper(this._onRewardedVideoSuccess));

        }

        public void ShowInterstitial(string tag)
        {
            // Nothing happens while the interstitial is not yet loaded.
            if (interstitial.IsLoaded()) { interstitial.Show(); }
        }

        public void ShowRewardedVideo(string tag, Action onSuccess, Action<string> onFail)
        {
            // Reset before showing, so a reward from an earlier video does not hide this video's
            // failure.
            this._rewarded = false;
            this._onRewardedVideoSuccess = onSuccess;
            this._onRewardedVideoFail = onFail;


            if (rewardBasedVideo.IsLoaded()) {
                rewardBasedVideo.Show();
            } else {
                if (this._onRewardedVideoFail != null) {
                    // Unlike the event paths, the not-loaded failure is reported at once on the
                    // caller's thread.
                    this._onRewardedVideoFail("_NotLoaded");
                }
            }
        }

        /// <summary>
        /// Wraps a callback in a one-step coroutine so the main-thread queue can run it; the action
        /// runs on the first MoveNext.
        /// </summary>
        private IEnumerator ActionWrapper(Action a)
        {
            a();
            yield return null;
        }

        private IEnumerator ActionWrapper(Action<string> a, string msg)
        {
            a(msg);
            yield return null;
        }
    }
}
