/*
 * Free offer unlocked by watching a rewarded video, then locked for a cooldown. The next allowed
 * time is stored in LocalStorage as epoch seconds under a key built from _id, so the cooldown
 * survives restarts, and it is cached in memory after the first read. Update compares this time
 * with the current UTC time each frame, swaps the timer and price objects through Available, and
 * refreshes the countdown text periodically. A confirmed watch plays the video; on success the
 * cooldown restarts and the SKU's product is granted through StoreHelper.
 */
using Velnotia.Analytics;
using Velnotia.Core;
using Velnotia.Core.Ads;
using Velnotia.Core.IAP;
using Velnotia.Core.Utils;
using Velnotia.Localization;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI.Notification;
using System;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityLogger;

namespace Velnotia.UI.Shop.Offers
{
    public class TimedVideoOffer : BasicShopOffer
    {
        private static ILog Log = LogManager.GetLogger("TimedVideoOffer");
        static TimedVideoOffer()
        {
            Log.Level = LogLevel.Info;
        }

        /// <summary>
        /// Raised with the new state whenever availability changes, and once from Start.
        /// </summary>
        public Action<bool> OnAvailable;

        [SerializeField]
        private string _id;

        [SerializeField]
        private TextMeshProUGUI _timerView;
        [SerializeField]
        private GameObject _priceGO;
        [SerializeField]
        private GameObject _timerGO;
        private TimeSpan _pauseTimeSpan;

        private bool _isActionAvailable;

        private bool _isInited;

        /// <summary>
        /// A value below zero means the time has not yet been loaded from LocalStorage.
        /// </summary>
        private double _nextDateTimeCached = -1;

        private int _updCounter = 0;

        public void IncTimer()
        {
            // Example: with PauseSeconds at 300, the offer becomes available again five minutes
            // after this call.
            NextTimeAvailableAction = DateTime.UtcNow.Add(_pauseTimeSpan);
        }

        public bool IsActionAvailable => _isActionAvailable;

        protected override void Start()
        {
            base.Start();
            _pauseTimeSpan = new TimeSpan(0, 0, AppModel.GameState.StoreDto.PauseSeconds);
            // Start sets the first state before _isInited is true, so Available applies it even
            // when it matches the default false.
            if (NextTimeAvailableAction > DateTime.UtcNow)
            {
                Available(false);
            }
            else
            {
                Available(true);
            }
            _isInited = true;
        }

        /// <summary>
        /// Replaces the store price with a localized free label, so the base class shows this label
        /// whether or not the store has initialized.
        /// </summary>
        protected override void LocalizePrice()
        {
            _priceText.text = "FreeKey".Localize();
        }

        protected virtual void Update()
        {
            if (NextTimeAvailableAction > DateTime.UtcNow)
            {
                // While the offer is locked, the countdown text is rebuilt on every twelfth frame:
                // the counter climbs from 0 to 11 and then resets.
                if (_updCounter > 10)
                {
                    _updCounter = 0;
                    var timeMsg = "TimerViewKey".Localize();
                    _timerView.text = string.Format(timeMsg, SubtractTime.Hours, SubtractTime.Minutes, SubtractTime.Seconds);
                    Available(false);
                }
                else
                {
                    _updCounter++;
                }
            }
            else
            {
                Available(true);
            }
        }

        protected override void OnBtnAction()
        {
            // While the offer is locked, a click opens no dialog and is logged as failed with
            // reason "_Timer".
            if (_isActionAvailable)
            {
                AppModel.AnalyticsController.StartBuyShopItem(IAPSKU.Video.ToString(), true);
                NotificationWindowUIController.I.OpenOkCancel(
                    Title, Description,
                    () =>
                    {
                        AppModel.AnalyticsController.ProceedBuyShopItem(IAPSKU.Video.ToString(), true);
                        NotificationWindowUIController.I.CloseCurrentWindow();
                        AppModel.AdController.ShowRewardedVideo(AdTags.FreeCoins,
                            HandleVideoSuccess, HandleVideoFailed);
                    },
                    () =>
                    {
                        NotificationWindowUIController.I.CloseCurrentWindow();
                        AppModel.AnalyticsController.FailedBuyShopItem(IAPSKU.Video.ToString(), "_Cancel", true);
                    },
                    "WatchKey".Localize(),
                    bgBackAction: () =>
                    {
                        AppModel.AnalyticsController.FailedBuyShopItem(IAPSKU.Video.ToString(), "_Cancel", true);
                    }
                );
            }
            else
            {
                AppModel.AnalyticsController.FailedBuyShopItem(IAPSKU.Video.ToString(), "_Timer", true);
            }
        }

        private void HandleVideoSuccess()
        {
            AppModel.AnalyticsController.PurchasedShopItem(IAPSKU.Video.ToString(), true);
            // The cooldown restarts only after a successful video; a failed video leaves the offer
            // available.
            IncTimer();
            StoreHelper.PurchaseProduct(sku.ToString(), ProductType.Consumable);
        }

        private void HandleVideoFailed(string msg)
        {
            var msgKey = "VideoFailedDescKey".Localize();
            NotificationWindowUIController.I.OpenOk(
                Title, msgKey,
                () =>
                {
                    NotificationWindowUIController.I.CloseCurrentWindow();
                }
            );
            // An empty message still shows the dialog but skips the failure analytics event.
            if (msg != string.Empty)
            {
                AppModel.AnalyticsController.FailedBuyShopItem(IAPSKU.Video.ToString(), msg, true);
            }
        }

        private TimeSpan SubtractTime
        {
            get
            {
                return NextTimeAvailableAction.Subtract(DateTime.UtcNow);
            }
        }

        private void Available(bool state)
        {
            // After Start, repeated calls with an unchanged state return here, so the per-frame
            // calls from Update change nothing and OnAvailable fires only on a change.
            if (_isInited && state == _isActionAvailable)
            {
                return;
            }
            if (state)
            {
                _isActionAvailable = true;
                _timerGO.SetActive(false);
                _priceGO.SetActive(true);
            }
            else
            {
                _isActionAvailable = false;
                _timerGO.SetActive(true);
                _priceGO.SetActive(false);
            }
            OnAvailable.TryInvoke(_isActionAvailable);
        }

        private DateTime NextTimeAvailableAction
        {
            set
            {
                var epochValue = value.ToEpochSeconds();
                _nextDateTimeCached = epochValue;
                LocalStorage.SetDouble(string.Format("velnotia_timed_action_{0}", _id), _nextDateTimeCached);
            }

            get
            {
                if (_nextDateTimeCached < 0)
                {
                    // When nothing is stored, the default is the current time, so a first run
                    // starts available.
                    _nextDateTimeCached = LocalStorage.GetDouble(
                        string.Format("velnotia_timed_action_{0}", _id)
                            , DateTime.UtcNow.ToEpochSeconds()
                            );
                }
                return _nextDateTimeCached.FromEpochSeconds();
            }
        }
    }
}
