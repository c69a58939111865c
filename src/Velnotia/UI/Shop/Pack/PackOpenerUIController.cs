/*
 * Window that opens packs one at a time. Open stores the pack, count and SKU, fills the slots with
 * candidate items, and keeps the success and failure callbacks. Pressing open rolls one common
 * among the filled common slots plus an independent chance for each rare tier, adds every result
 * to the inbox, then animates the slots in order and shows won items in the reward strip; the
 * slots are refilled while packs remain. At zero packs the buy button replaces the open button and
 * starts a store purchase of the same SKU.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Dto;
using UnityEngine.Purchasing;
using Velnotia.Core;
using I2.Loc;
using Velnotia.UI;
using Velnotia.Shop;
using Velnotia.Dto.Pack;
using Velnotia.Core.Dto.Store;
using Velnotia.Localization;

namespace Velnotia.UI.Shop.Pack
{
    public class PackOpenerUIController : AbstractUIController {
        public static PackOpenerUIController I;
        [SerializeField]
        private TextMeshProUGUI _title;
        [SerializeField]
        private TextMeshProUGUI _description;
        [SerializeField]
        private TextMeshProUGUI _counter;
        [SerializeField]
        private Image _image;
        [SerializeField]
        private Button _openButton;
        [SerializeField]
        private Button _buyButton;

        [Space(5)]
        [Header("Slots")]
        [SerializeField]
        private GameObject _commonParent;
        [SerializeField]
        private PackSlot _rareSlot;
        [SerializeField]
        private PackSlot _veryRareSlot;
        [SerializeField]
        private PackSlot _extremelyRareSlot;

        [SerializeField]
        private RewardItemsController _rewardController;


        private List<PackSlot> _commonSlots = new List<PackSlot>();

        private PackDto _packDto;
        private int _itemCount;
        private string _gameSku;
        private Action _onSuccessAction;
        private Action _onFailedAction;

        private void Awake()
        {
            // A second instance removes only this component and leaves the existing one in I.
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        private void Start()
        {
            _commonSlots = _commonParent.GetComponentsInChildren<PackSlot>().ToList();
            _openButton.onClick.AddListener(OnOpen);
            _buyButton.onClick.AddListener(OnPurchaseMore);
        }

        public void Open(PackDto packDto, string gameSku, int itemCount, Action onSuccess, Action onFailed)
        {
            Open();
            _packDto = packDto;
            _itemCount = itemCount;
            _gameSku = gameSku;

            var titleDesc = LocalizerUtils.GetTitleAndDesc(_packDto.Name);
            _title.text = titleDesc.Title;
            _description.text = titleDesc.Desc;
            UpdateSlotsView(0);
            UpdateView();

            _onSuccessAction = onSuccess;
            _onFailedAction = onFailed;
        }

        public override void Close()
        {
            base.Close();
            _rewardController.Close();
            // Every close invokes the failure callback from the last Open, whether or not any pack
            // was opened.
            _onFailedAction.TryInvoke();
        }

        private void OnOpen()
        {
            _rewardController.Close();
            StartCoroutine(C_ShowSlotsInOrder());
        }

        /// <summary>
        /// Returns a wait as long as the slot's animation: 1 second for a win, which also puts the
        /// item in the reward strip, or 0.5 seconds for a null item.
        /// </summary>
        private WaitForSeconds TryShowItem(PackSlot slot, SimpleItemDto item)
        {
            float time;
            if (item != null)
            {
                time = slot.AnimateWin();
                _rewardController.Show(item);
            }
            else
            {
                time = slot.AnimateLose();
            }
            return new WaitForSeconds(time);
        }

        private void OnPurchaseMore()
        {
            AppModel.AnalyticsController.StartBuyShopItem(_gameSku, false);
            AppModel.AnalyticsController.ProceedBuyShopItem(_gameSku, false);
            AppModel.AnalyticsController.PurchaseMore(_gameSku);

            var storeItem = AppModel.GameState.StoreDto.GetItem(_gameSku);

            // The same SKU is bought again; on success the shop's last item is taken, and on
            // failure PurchaseViewHelper receives this method as its callback.
            AppModel.Store.BuyProduct(
                _gameSku,
                onPurchased: () =>
                {
                    AppModel.AnalyticsController.PurchasedShopItem(_gameSku, false);
                    var lastItem = ShopController.I.GetLastItem();
                    ShopController.I.Take(lastItem);
                },
                onFailed : reason => PurchaseViewHelper.HandleFailedPurchase(_gameSku, storeItem, reason, OnPurchaseMore)
                );
            // The reward strip is cleared as soon as the purchase starts, not when it finishes.
            _rewardController.Close();
        }

        private void UpdateSlotsView(float time)
        {
            StartCoroutine(C_UpdateSlotsViewRoutine(time));
        }

        private IEnumerator C_UpdateSlotsViewRoutine(float time) 
        {
            // The open button stays disabled for the given delay, so a new open cannot start while
            // the previous results are still on screen.
            _openButton.interactable = false;
            yield return new WaitForSeconds(time);
            _openButton.interactable = true;

            UltimateSurvival.ItemData data;
            MonoSingleton<GameController>.Instance.ItemDatabase.FindItemByName(_packDto.Name, out data);
            _image.sprite = data.Icon;
            _counter.text = _itemCount.ToString();

            // With at least as many commons as slots, each slot gets a random common and repeats
            // are possible; otherwise the commons fill the slots in order, so 4 commons in 6 slots
            // fill slots 0 to 3 and leave slots 4 and 5 with their old items.
            if (_commonSlots.Count <= _packDto.CommonItems.Count)
            {
                for (int i = 0; i < _commonSlots.Count; i++)
                {
                    var simpleItemDto = _packDto.CommonItems[UnityEngine.Random.Range(0, _packDto.CommonItems.Count)];
                    _commonSlots[i].Init(simpleItemDto);
                }
            }
            else
            {
                for (int i = 0; i < _packDto.CommonItems.Count; i++)
                {
                    _commonSlots[i].Init(_packDto.CommonItems[i]);
                }
            }
            // Each rare tier slot shows one random candidate from its list; the roll made on open
            // decides whether it is won.
            _rareSlot.Init(_packDto.RareItems[UnityEngine.Random.Range(0, _packDto.RareItems.Count)]);
            _veryRareSlot.Init(_packDto.VeryRareItems[UnityEngine.Random.Range(0, _packDto.VeryRareItems.Count)]);
            _extremelyRareSlot.Init(_packDto.ExtremelyRareItems[UnityEngine.Random.Range(0, _packDto.ExtremelyRareItems.Count)]);
        }

        private IEnumerator C_ShowSlotsInOrder()
        {
            _openButton.interactable = false;

            // All results are rolled and added to the inbox before any animation, so leaving
            // mid-animation still keeps the rewards. The common is picked among the slots this
            // pack filled.
            var commonIndex = UnityEngine.Random.Range(0, Mathf.Min(_commonSlots.Count, _packDto.CommonItems.Count));
            var commonItem = _commonSlots[commonIndex].SimpleItemDto;
            var rareItem = GetWithChance(_rareSlot.SimpleItemDto, _packDto.RareChance);
            var veryRareItem = GetWithChance(_veryRareSlot.SimpleItemDto, _packDto.VeryRareChance);
            var extremelyRareItem = GetWithChance(_extremelyRareSlot.SimpleItemDto, _packDto.ExtremelyRareChance);

            ShopController.I.AddToInbox(commonItem);
            ShopController.I.AddToInbox(rareItem);
            ShopController.I.AddToInbox(veryRareItem);
            ShopController.I.AddToInbox(extremelyRareItem);

            // Example: 6 common slots take one 1-second win and five 0.5-second losses, 3.5
            // seconds in all, before the rare tiers animate.
            for (var i = 0; i < _commonSlots.Count; i++)
            {
                yield return TryShowItem(
                    _commonSlots[i], 
                    i == commonIndex ? commonItem : null
                );
            }

            yield return TryShowItem(_rareSlot, rareItem);
            yield return TryShowItem(_veryRareSlot, veryRareItem);
            yield return TryShowItem(_extremelyRareSlot, extremelyRareItem);
            // One pack is used up; while some remain, the slots refill after 2 seconds and the
            // open button is enabled again only then.
            _itemCount--;
            if (_itemCount != 0)
            {
                UpdateSlotsView(2);
            }

            UpdateView();
            // The success callback runs once per opened pack, after all the animations.
            _onSuccessAction.TryInvoke();
        }

        private void UpdateView()
        {
            // Exactly one of the open and buy buttons is shown.
            _openButton.gameObject.SetActive(_itemCount != 0);
            _buyButton.gameObject.SetActive(_itemCount == 0);
            _counter.text = _itemCount.ToString();
        }

        private SimpleItemDto GetWithChance(SimpleItemDto item, float chance)
        {
            // Example: with chance 0.25, a roll of 0.2 returns the item and a roll of 0.6 returns
            // null; a chance of 1 or more always returns the item.
            var roll = UnityEngine.Random.Range(0f, 1f);
            return roll <= chance ? item : null;
        }
    }
}
