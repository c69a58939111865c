using System;
using System.Collections.Generic;
using Velnotia.Core.Dto.Ads;
using Velnotia.Core.DevMode;
using UnityLogger;

namespace Velnotia.Core.Ads
{
    public class AdController
    {
        private static readonly ILog Log = LogManager.GetLogger(nameof(AdController));

        private IAdProvider _adProvider;
        private AdConfigDto _adConfig;
        private string _providerName;

        private readonly Dictionary<string, int> _count = new Dictionary<string, int>();

        public AdController(AdConfigDto adConfigDto)
        {
            _adConfig = adConfigDto;

            CreateAdProvider();
            InitCountDictionary();

            AppModel.OnModelUpdated += UpdateAdProvider;
        }

        private void CreateAdProvider()
        {
            _providerName = GetProviderForPlatform();
            var type = Type.GetType(ModelProviderType);

            if (type != null)
            {
                _adProvider = (IAdProvider)Activator.CreateInstance(type);
                _adProvider.Init();
            }
            else
            {
                Log.ErrF("Provider type not found: {0}", ModelProviderType);
            }
        }

        private string GetProviderForPlatform()
        {
#if UNITY_ANDROID
            return _adConfig.ProvidersManager.CurrentProviderAndroid;
#elif UNITY_IOS
            return _adConfig.ProvidersManager.CurrentProvideriOS;
#endif
            return "<error>";
        }

        private void UpdateAdProvider()
        {
            _adConfig = AppModel.GameState.AdConfig;
            _providerName = GetProviderForPlatform();
            if (_adProvider != null && _adProvider.GetType().ToString() == ModelProviderType)
            {
                return;
            }

            CreateAdProvider();
        }

        private string ModelProviderType { get { return "Velnotia.Ads." + _providerName; } }

        private void InitCountDictionary()
        {
            foreach (var tag in Enum.GetNames(typeof(AdTags)))
            {
                _count.Add(tag, 1);
            }
        }

        public void ShowInterstitial(AdTags tag)
        {
            if (_adProvider == null) { Log.Err("No ad provider"); return; }
            if (!CanBeShown(tag)) { return; }

            _adProvider.ShowInterstitial(tag.ToString());
        }

        public void ShowRewardedVideo(AdTags tag, Action OnSuccess, Action<string> OnFailed = null)
        {
            if (DevModeController.IsFeatureEnabled(DevModeFeature.NoAds))
            {
                OnSuccess.TryInvoke();
                return;
            }
            else if (_adProvider != null && DevModeController.IsFeatureEnabled(DevModeFeature.AlwaysShowAds))
            {
                _adProvider.ShowRewardedVideo(tag.ToString(), OnSuccess, OnFailed);
                return;
            }

            if (_adProvider == null)
            {
                Log.Err("No ad provider");
                OnFailed.TryInvoke("_NoProvider");
                return;
            }
            if (OnSuccess == null) { throw new ArgumentNullException(nameof(OnSuccess)); }
            if (!CanBeShown(tag))
            {
                OnFailed.TryInvoke(string.Empty);
                return;
            }

            _adProvider.ShowRewardedVideo(tag.ToString(), OnSuccess, OnFailed);
        }

        private bool CanBeShown(AdTags tag)
        {
            if (!_adConfig.IsTagEnabled(tag))
            {
                Log.InfoF("Tag is not enabled: {0}", tag);
                return false;
            }

            var tagStr = tag.ToString();
            var tagTimes = _count[tagStr];
            _count[tagStr]++;
            var tagTimesShouldBeShown = _adConfig.GetTimeForTag(tag);
            Log.InfoF("tagTimes {0} now {1}", tagTimesShouldBeShown, _count[tagStr]);

            return tagTimes % tagTimesShouldBeShown == 0;
        }
    }
}
