/*
 * Runs a daily reward popup. The constructor builds one RewardItemContext per reward in the
 * DailyRewardData resource. Unless the tutorial is showing, it waits 2 seconds and compares the
 * stored last claim time and index with now to pick today's reward, then opens the window. A plain
 * claim or a rewarded-video double both end in ItemClaimed, which stores the new time and index,
 * raises OnDailyRewardClaimed and closes the window 2 seconds later. IsOpened drives the window
 * state, and OnAnimOver clears IsEnabled only once IsOpened is false.
 */
using System;
using System.Collections.Generic;
using Velnotia;
using Velnotia.Core.Ads;
using static Velnotia.Core.AppModel;
using Velnotia.Shop;
using MEC;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;
using Velnotia.Storage;
using Assets.Scripts.DailyReward;
using Sirenix.OdinInspector;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace Assets.Scripts.MVVM.Contexts
{
    public class DailyRewardContext : Context
    {
        private static UnityLogger.ILog Log = UnityLogger.LogManager.GetLogger("DailyRewardContext");

        /// <summary>
        /// Static, so it is shared by every instance. Handlers receive the claimed item's Id and
        /// the final count, already doubled when the video path was used.
        /// </summary>
        public static Action<string, int> OnDailyRewardClaimed;

        /// <summary>
        /// Index of today's reward, shared by _items and RewardItems. It is set in CheckIfActive
        /// and read by every claim path.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// True only from the moment CheckIfActive finds an unclaimed day until ItemClaimed runs.
        /// Each claim command checks it, so a reward can be taken once per activation.
        /// </summary>
        private bool _isActive;
        private readonly List<DailyRewardItem> _items;

        /// <summary>
        /// Set only by OnDoubleClaimed and never cleared, so ItemClaimed doubles the count it
        /// reports after a successful video.
        /// </summary>
        private bool _doubled;

        /// <summary>
        /// Kept so NoVideo can stop a running hide timer before starting a new one.
        /// </summary>
        CoroutineHandle _errorMsgRoutineHandle;
        //-------------------- DATA BINDING MEMBERS --------------------



        private readonly Property<bool> showErrorProperty = new Property<bool>();
        private readonly Property<bool> isEnabledProperty = new Property<bool>();
        private readonly Property<bool> isOpenedProperty = new Property<bool>();

        private readonly Property<Collection<RewardItemContext>> rewardItemsProperty = new Property<Collection<RewardItemContext>>(new Collection<RewardItemContext>());

        public DailyRewardContext()
        {
            // _items and RewardItems keep the same order, so index i in both describes day i + 1.
            _items = GetRewardItems();

            for (int i = 0; i < _items.Count; i++)
            {
                var rewardItem = _items[i];
                // For example, the third configured reward with Count 5 becomes Count "x5" and
                // DayKey "Day3".
                RewardItems.Add(new RewardItemContext
                {
                    Count = $"x{rewardItem.Count}",
                    DayKey = $"Day{i + 1}",
                    Icon = rewardItem.Icon,
                    Id = rewardItem.Id
                });
            }

            // While the tutorial is showing, the check never runs. The window stays closed and
            // _isActive stays false, so the claim commands do nothing for this instance.
            if (!Velnotia.Storage.RpgData.ShowTutorial)
            {
                Timing.RunCoroutine(_CheckIfActiveRoutine());
            }
        }


        //-------------------- DATA BINDING PROPERIES --------------------

        public bool ShowError
        {
            get { return this.showErrorProperty.Value; }
            set { this.showErrorProperty.Value = value; }
        }

        public bool IsEnabled
        {
            get { return this.isEnabledProperty.Value; }
            set { this.isEnabledProperty.Value = value; }
        }

        public bool IsOpened
        {
            get { return this.isOpenedProperty.Value; }
            set { this.isOpenedProperty.Value = value; }
        }

        public Collection<RewardItemContext> RewardItems
        {
            get { return this.rewardItemsProperty.Value; }
            set { this.rewardItemsProperty.Value = value; }
        }

        private IEnumerator<float> _CheckIfActiveRoutine()
        {
            yield return Timing.WaitForSeconds(2f);
            CheckIfActive();
        }

        private void CheckIfActive()
        {
            var itemCount = RewardItems.Count;
            var lastClaimedTime = LastClaimedTime;
            var lastClaimedIndex = LastClaimedIndex;
            // .Days counts whole 24-hour periods, not calendar dates. A claim 30 hours ago gives
            // 1, one 50 hours ago gives 2, and one 10 hours ago gives 0. With nothing stored,
            // LastClaimedTime is tick 0, so the count is very large.
            var claimedDays = (DateTime.Now-lastClaimedTime).Days;
            if (claimedDays == 0)
            {
                //Already claimed today
                return;
            }

            // A gap of more than one period, or a claim of the last reward, restarts the cycle.
            // For example, with 7 rewards a stored index of 6 becomes -1. Both the stored value
            // and the local copy are reset, so the next index is 0.
            if (claimedDays > 1 || lastClaimedIndex >= itemCount-1)
            {
                LastClaimedIndex = -1;
                lastClaimedIndex = -1;
            }

            // The stored default of -1 makes the first reward current.
            _currentIndex = lastClaimedIndex + 1;

            // Every day before today is shown as already taken.
            for (var i = 0; i < _currentIndex; i++)
            {
                RewardItems[i].IsClaimed = true;
            }

            RewardItems[_currentIndex].IsCurrent = true;

            _isActive = true;
            ShowWindow();
        }

        /// <summary>
        /// Reports a reward-show analytics event on each call, including when called from outside.
        /// </summary>
        public void ShowWindow()
        {
            IsEnabled = true;
            IsOpened = true;

            AnalyticsController.RewardShow();
        }

        public void CloseWindow()
        {
            IsOpened = false;
        }

        /// <summary>
        /// Disables the window only once it has been closed, so the closing animation can finish
        /// while the window is still enabled.
        /// </summary>
        public void OnAnimOver()
        {
            if (!IsOpened)
            {
                IsEnabled = false;
            }
        }

        /// <summary>
        /// Grants the reward at its base count, or doubled if a video succeeded earlier.
        /// </summary>
        public void ClaimCmd()
        {
            if (!_isActive)
            {
                return;
            }

            AnalyticsController.Reward();
            ItemClaimed();
        }

        /// <summary>
        /// Nothing is granted here. The reward is granted only when the ad reports success through
        /// OnDoubleClaimed.
        /// </summary>
        public void DoubleCmd()
        {
            if (!_isActive)
            {
                return;
            }

            AnalyticsController.DoubleReward();
            ShowVideo();
        }

        private void ShowVideo()
        {
            // On success the ad controller calls OnDoubleClaimed. On failure the string argument
            // is ignored and a temporary error is shown.
            Velnotia.Core.AppModel.AdController.ShowRewardedVideo(AdTags.DailyReward, OnDoubleClaimed, (s)=>
            {
                NoVideo();
            });
        }

        private void NoVideo()
        {
            // Stopping the earlier routine means a second failure restarts the full 2.5-second
            // display instead of being hidden early by the first timer.
            Timing.KillCoroutines(_errorMsgRoutineHandle);
            ShowError = true;
            _errorMsgRoutineHandle = Timing.RunCoroutine(_HideErrorMsgRoutine());
        }

        private IEnumerator<float> _HideErrorMsgRoutine()
        {
            yield return Timing.WaitForSeconds(2.5f);
            ShowError = false;
        }

        private void OnDoubleClaimed()
        {
            // The ad finishes asynchronously, and a plain claim made in the meantime clears
            // _isActive. Checking again prevents granting twice.
            if (!_isActive)
            {
                return;
            }

            _doubled = true;
            // Updates the displayed count to the doubled value, so a reward of 5 shows "x10".
            RewardItems[_currentIndex].Count = $"x{_items[_currentIndex].Count * 2}";
            ItemClaimed();
        }

        private void ItemClaimed()
        {
            // Cleared first, so further button presses during the 2-second close delay do nothing.
            _isActive = false;
            RewardItems[_currentIndex].WasClaimed = true;

            // The next CheckIfActive measures elapsed periods from this moment and continues from
            // this index.
            LastClaimedTime = DateTime.Now;
            LastClaimedIndex = _currentIndex;

            var item = _items[_currentIndex];
            int count = item.Count;
            if (_doubled)
            {
                count *= 2;
            }
            // With no subscribers the event is null, and the claim is still stored.
            OnDailyRewardClaimed?.Invoke(item.Id, count);
            
            Timing.RunCoroutine(_HideAfterDelay());
        }

        private IEnumerator<float> _HideAfterDelay()
        {
            yield return Timing.WaitForSeconds(2f);
            CloseWindow();
        }



        /// <summary>
        /// Serializable so Unity can store these entries in the reward asset. ValueDropdown is the
        /// Odin Inspector attribute that fills the Id choices from a member named GetIds.
        /// </summary>
        [Serializable]
        public class DailyRewardItem
        {
            public Sprite Icon;
            [ValueDropdown("GetIds")]
            public string Id;
            public int Count;
        }


        /// <summary>
        /// Stored as DateTime.Ticks under a long key. A missing key reads as 0 ticks, which is
        /// DateTime.MinValue.
        /// </summary>
        private static DateTime LastClaimedTime
        {
            get { return new DateTime(LocalStorage.GetLong("lastDailyRewardClaimTime", 0L)); }
            set { LocalStorage.SetLong("lastDailyRewardClaimTime", value.Ticks); }
        }

        /// <summary>
        /// -1 means nothing has been claimed in the current cycle.
        /// </summary>
        private static int LastClaimedIndex
        {
            get { return LocalStorage.GetInt("lastDailyIndex", -1); }
            set { LocalStorage.SetInt("lastDailyIndex", value); }
        }

        private List<DailyRewardItem> GetRewardItems()
        {
            // The asset is loaded from a Resources root. The new List copies the asset's entries
            // into a separate list object.
            var asset = UnityEngine.Resources.Load<DailyRewardData>("DailyRewardData");
            return new List<DailyRewardItem>(asset.DailyRewards);
        }
    }
}
