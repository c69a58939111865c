using Velnotia.Core.Dto.Analytics;
using System;
using UnityLogger;

namespace Velnotia.Core.Analytics
{
    public class AnalyticsController
    {
        private const string PLAYER = "player_";

        private const string CRAFT_LEARN = "craftL_";
        private const string CRAFT = "craft_";

        private const string BUILDING = "build_";

        private const string RATE_US = "rateUs";

        private const string REWARD = "reward";

        private const string CROSSPROMO = "CrossPromo";

        private const string INTRO = "Intro";

        private const string GENIUE = "Geniue";

        private const string SHOP = "shop";
        private const string SHOP_START = "shopStart";
        private const string SHOP_PROCEED = "shopProceed";
        private const string SHOP_FAIL = "shopFail";
        private const string SHOP_RETRY = "shopRerty";
        private const string SHOP_RETRY_PROCEED = "shopRertyProceed";
        private const string SHOP_PURCHASE = "shopPurchase";
        private const string SHOP_MORE = "shopMore";

        private const string TUTORIAL_SKIP = "TutorialSkip";
        private const string TUTORIAL_OK = "TutorialOk";
        private const string TUTORIAL = "Tutorial";
        private const string INBOX_TAKE = "InboxTake";


        private static readonly ILog Log = LogManager.GetLogger(nameof(AnalyticsController));

        private IAnalyticsProvider _analyticsProvider;
        private AnalyticsConfigDto _config;
        private string _providerName;

        public AnalyticsController(AnalyticsConfigDto configDto)
        {
            _config = configDto;

            CreateAnalyticsProvider();

            AppModel.OnModelUpdated += UpdateAnalyticsProvider;
        }

        public void SetUserLevel(int level)
        {
            _analyticsProvider?.TrackUserLevel(level);
        }

        public void TrackPlayerEvent(string eventName)
        {
            _analyticsProvider?.TrackEvent(PLAYER + eventName);
        }

        public void CraftItem(string itemName, bool isLearned = false)
        {
            _analyticsProvider?.TrackEvent((isLearned ? CRAFT_LEARN : CRAFT) + itemName);
        }

        public void PlaceObject(string objectName)
        {
            _analyticsProvider?.TrackEvent(BUILDING + objectName);
        }

        public void Shop(bool open)
        {
            _analyticsProvider?.TrackEvent(SHOP + (open ? "Open" : "Close"));
        }

        public void PurchasedShopItem(string itemName, bool isAd = false)
        {
            if (!isAd)
            {
                _analyticsProvider?.TrackEvent(SHOP_PURCHASE);
            }
            _analyticsProvider?.TrackEvent(SHOP_PURCHASE + itemName);
        }

        public void StartBuyShopItem(string itemName, bool isAd = false)
        {
            if (!isAd)
            {
                _analyticsProvider?.TrackEvent(SHOP_START);
            }
            _analyticsProvider?.TrackEvent(SHOP_START + itemName);
        }

        public void ProceedBuyShopItem(string itemName, bool isAd = false)
        {
            if (!isAd)
            {
                _analyticsProvider?.TrackEvent(SHOP_PROCEED);
            }
            _analyticsProvider?.TrackEvent(SHOP_PROCEED + itemName);
        }

        public void FailedBuyShopItem(string itemName, string reason, bool isAd = false)
        {
            if (!isAd)
            {
                _analyticsProvider?.TrackEvent(SHOP_FAIL + reason);
            }
            _analyticsProvider?.TrackEvent(SHOP_FAIL + itemName + reason);
        }

        public void RetryBuyShopItem(string itemName)
        {
            _analyticsProvider?.TrackEvent(SHOP_RETRY);
            _analyticsProvider?.TrackEvent(SHOP_RETRY + itemName);
        }

        public void ProceedRetryBuyShopItem(string itemName)
        {
            _analyticsProvider?.TrackEvent(SHOP_RETRY_PROCEED);
            _analyticsProvider?.TrackEvent(SHOP_RETRY_PROCEED + itemName);
        }

        public void PurchaseMore(string itemName)
        {
            _analyticsProvider?.TrackEvent(SHOP_MORE);
            _analyticsProvider?.TrackEvent(SHOP_MORE + itemName);
        }

        public void TutorialStep(int id)
        {
            _analyticsProvider?.TrackEvent(TUTORIAL + id);
        }

        public void TutorialStepOk(int id)
        {
            _analyticsProvider?.TrackEvent(TUTORIAL_OK + id);
        }

        public void TutorialSkip()
        {
            _analyticsProvider?.TrackEvent(TUTORIAL_SKIP);
        }

        public void TakeFromInbox()
        {
            _analyticsProvider?.TrackEvent(INBOX_TAKE);
        }

        public void RateUs(string window)
        {
            _analyticsProvider?.TrackEvent(RATE_US + window);
        }

        public void RateUsShow()
        {
            _analyticsProvider?.TrackEvent("rateUsShow");
        }

        public void RateUsCancel()
        {
            _analyticsProvider?.TrackEvent("rateUsCancel");
        }

        public void RewardShow()
        {
            _analyticsProvider?.TrackEvent("rewardShow");
        }
        public void Reward()
        {
            _analyticsProvider?.TrackEvent("rewardClaim");
        }

        public void DoubleReward()
        {
           _analyticsProvider?.TrackEvent("rewardDouble");
        }

        public void CrossPromoClick(string clickUrl)
        {
            _analyticsProvider?.TrackEvent(CROSSPROMO + clickUrl);
        }

        public void CrossPromoDeclined()
        {
            _analyticsProvider?.TrackEvent("CrossPromodeclined");
        }

        public void StartIntro()
        {
            _analyticsProvider?.TrackEvent("IntroStart");
        }

        public void StartSkipableIntro()
        {
            _analyticsProvider?.TrackEvent("IntroStartSkipable");
        }

        public void SkipIntro()
        {
            _analyticsProvider?.TrackEvent("IntroSkip");
        }

        public void FinishIntro()
        {
            _analyticsProvider?.TrackEvent("IntroFinish");
        }

        public void CrossPromoShown(string campaignId)
        {
            _analyticsProvider?.TrackEvent("CrossPromoshown: " + campaignId);
        }

        public void GeniueFail()
        {
            _analyticsProvider?.TrackEvent("GeniueFail");
        }

        public void Geniue(bool isGeniue)
        {
            _analyticsProvider?.TrackEvent(GENIUE + (isGeniue ? "True" : "False"));
        }


        private void UpdateAnalyticsProvider()
        {
            _config = AppModel.GameState.AnalyticsConfig;
            _providerName = GetProviderForPlatform();
            if (_analyticsProvider != null && _analyticsProvider.GetType().ToString() == AnalyticsProviderType) { return; }

            CreateAnalyticsProvider();
        }

        private void CreateAnalyticsProvider()
        {
            _providerName = GetProviderForPlatform();
            var type = Type.GetType(AnalyticsProviderType);

            if (type != null)
            {
                if (_analyticsProvider != null)
                {
                    _analyticsProvider.ClearPreviousProvider();
                }

                _analyticsProvider = (IAnalyticsProvider)Activator.CreateInstance(type);
                _analyticsProvider.Init();
            }
            else
            {
                Log.ErrF("Provider type not found: {0}", AnalyticsProviderType);
            }
        }

        private string GetProviderForPlatform()
        {
#if UNITY_ANDROID
            return _config.ProvidersManager.CurrentProviderAndroid;
#elif UNITY_IOS
            return _config.ProvidersManager.CurrentProvideriOs;
#endif
            return "<error>";
        }

        private string AnalyticsProviderType { get { return "Velnotia.Analytics." + _providerName; } }
    }
}
