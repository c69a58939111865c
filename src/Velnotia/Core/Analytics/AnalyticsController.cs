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

        private IAnalyticsProvider _anProvider;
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
            _anProvider?.TrackUserLevel(level);
        }

        public void TrackPlayerEvent(string eventName)
        {
            _anProvider?.TrackEvent(PLAYER + eventName);
        }

        public void CraftItem(string itemName, bool isLearned = false)
        {
            _anProvider?.TrackEvent((isLearned ? CRAFT_LEARN : CRAFT) + itemName);
        }

        public void PlaceObject(string objectName)
        {
            _anProvider?.TrackEvent(BUILDING + objectName);
        }

        public void Shop(bool open)
        {
            _anProvider?.TrackEvent(SHOP + (open ? "Open" : "Close"));
        }

        public void PurchasedShopItem(string itemName, bool isAd = false)
        {
            if (!isAd)
            {
                _anProvider?.TrackEvent(SHOP_PURCHASE);
            }
            _anProvider?.TrackEvent(SHOP_PURCHASE + itemName);
        }

        public void StartBuyShopItem(string itemName, bool isAd = false)
        {
            if (!isAd)
            {
                _anProvider?.TrackEvent(SHOP_START);
            }
            _anProvider?.TrackEvent(SHOP_START + itemName);
        }

        public void ProceedBuyShopItem(string itemName, bool isAd = false)
        {
            if (!isAd)
            {
                _anProvider?.TrackEvent(SHOP_PROCEED);
            }
            _anProvider?.TrackEvent(SHOP_PROCEED + itemName);
        }

        public void FailedBuyShopItem(string itemName, string reason, bool isAd = false)
        {
            if (!isAd)
            {
                _anProvider?.TrackEvent(SHOP_FAIL + reason);
            }
            _anProvider?.TrackEvent(SHOP_FAIL + itemName + reason);
        }

        public void RetryBuyShopItem(string itemName)
        {
            _anProvider?.TrackEvent(SHOP_RETRY);
            _anProvider?.TrackEvent(SHOP_RETRY + itemName);
        }

        public void ProceedRetryBuyShopItem(string itemName)
        {
            _anProvider?.TrackEvent(SHOP_RETRY_PROCEED);
            _anProvider?.TrackEvent(SHOP_RETRY_PROCEED + itemName);
        }

        public void PurchaseMore(string itemName)
        {
            _anProvider?.TrackEvent(SHOP_MORE);
            _anProvider?.TrackEvent(SHOP_MORE + itemName);
        }

        public void TutorialStep(int id)
        {
            _anProvider?.TrackEvent(TUTORIAL + id);
        }

        public void TutorialStepOk(int id)
        {
            _anProvider?.TrackEvent(TUTORIAL_OK + id);
        }

        public void TutorialSkip()
        {
            _anProvider?.TrackEvent(TUTORIAL_SKIP);
        }

        public void TakeFromInbox()
        {
            _anProvider?.TrackEvent(INBOX_TAKE);
        }

        public void RateUs(string window)
        {
            _anProvider?.TrackEvent(RATE_US + window);
        }

        public void RateUsShow()
        {
            _anProvider?.TrackEvent("rateUsShow");
        }

        public void RateUsCancel()
        {
            _anProvider?.TrackEvent("rateUsCancel");
        }

        public void RewardShow()
        {
            _anProvider?.TrackEvent("rewardShow");
        }
        public void Reward()
        {
            _anProvider?.TrackEvent("rewardClaim");
        }

        public void DoubleReward()
        {
           _anProvider?.TrackEvent("rewardDouble");
        }

        public void CrossPromoClick(string clickUrl)
        {
            _anProvider?.TrackEvent(CROSSPROMO + clickUrl);
        }

        public void CrossPromoDeclined()
        {
            _anProvider?.TrackEvent("CrossPromodeclined");
        }

        public void StartIntro()
        {
            _anProvider?.TrackEvent("IntroStart");
        }

        public void StartSkipableIntro()
        {
            _anProvider?.TrackEvent("IntroStartSkipable");
        }

        public void SkipIntro()
        {
            _anProvider?.TrackEvent("IntroSkip");
        }

        public void FinishIntro()
        {
            _anProvider?.TrackEvent("IntroFinish");
        }

        public void CrossPromoShown(string campaignId)
        {
            _anProvider?.TrackEvent("CrossPromoshown: " + campaignId);
        }

        public void GeniueFail()
        {
            _anProvider?.TrackEvent("GeniueFail");
        }

        public void Geniue(bool isGeniue)
        {
            _anProvider?.TrackEvent(GENIUE + (isGeniue ? "True" : "False"));
        }


        private void UpdateAnalyticsProvider()
        {
            _config = AppModel.GameState.AnalyticsConfig;
            _providerName = GetProviderForPlatform();
            if (_anProvider != null && _anProvider.GetType().ToString() == AnProviderType) { return; }

            CreateAnalyticsProvider();
        }

        private void CreateAnalyticsProvider()
        {
            _providerName = GetProviderForPlatform();
            var type = Type.GetType(AnProviderType);

            if (type != null)
            {
                if (_anProvider != null)
                {
                    _anProvider.ClearPreviousProvider();
                }

                _anProvider = (IAnalyticsProvider)Activator.CreateInstance(type);
                _anProvider.Init();
            }
            else
            {
                Log.ErrF("Provider type not found: {0}", AnProviderType);
            }
        }

        private string GetProviderForPlatform()
        {
#if UNITY_ANDROID
            return _config.ProvidersManager.CurrentProviderAndroid;
#elif UNITY_IOS
            return _config.ProvidersManager.CurrentProviderIOS;
#endif
            return "<error>";
        }

        private string AnProviderType { get { return "Velnotia.Analytics." + _providerName; } }
    }
}
