/*
 * Offer that shows a single reward amount and asks for confirmation before buying. Init takes the
 * counter text from the first reward kind that applies, checked in the order resources, coins,
 * then experience boost; if none applies, the counter keeps its prefab text. A click opens an
 * OK/Cancel dialog that carries the localized store price.
 */
using Velnotia.Analytics;
using Velnotia.Core;
using Velnotia.Shop;
using Velnotia.UI.Notification;
using TMPro;
using UnityEngine;

namespace Velnotia.UI.Shop.Offers
{
    public class OneItemShopOffer : BasicShopOffer
    {
        [SerializeField]
        private TextMeshProUGUI _counter;

        protected override void Init()
        {
            InitBase();
            if (_storeItemDto.Reward.IsResources)
            {
                // Only the first resource item's count is shown, even if the reward lists more
                // than one.
                var reward = _storeItemDto.Reward.ResourceItems[0];
                _counter.text = reward.ItemCount.ToString();
            }
            else if (_storeItemDto.Reward.IsCoins)
            {
                _counter.text = _storeItemDto.Reward.Coins.ToString();
            }
            else if (_storeItemDto.Reward.IsExperieceBoost)
            {
                _counter.text = _storeItemDto.Reward.ExperieceBoostFactor.ToString();
            }
        }

        protected override void OnBtnAction()
        {
            var itemName = sku.ToString();
            AppModel.AnalyticsController.StartBuyShopItem(itemName, false);
            NotificationWindowUIController.I.OpenOkCancel(
                Title, Description,
                () =>
                {
                    NotificationWindowUIController.I.CloseCurrentWindow();
                    PurchaseViewHelper.HandleStorePurchase(itemName, _storeItemDto);
                },
                () =>
                {
                    NotificationWindowUIController.I.CloseCurrentWindow();
                    // Both the Cancel button and the background back action log the purchase as
                    // failed with reason "_Cancel"; only the Cancel path closes the window here.
                    AppModel.AnalyticsController.FailedBuyShopItem(itemName, "_Cancel", false);
                },
                Price,
                bgBackAction: () =>
                {
                    AppModel.AnalyticsController.FailedBuyShopItem(itemName, "_Cancel", false);
                }
            );
        }
    }
}
