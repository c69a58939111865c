/*
 * Runs the shop purchase UI flow. HandleStorePurchase logs analytics and asks the store to buy a
 * sku, then routes to a success notification or to a retry/cancel dialog. Retry calls the supplied
 * callback, or else restarts HandleStorePurchase with the same sku. A failure after a retry opens
 * the dialog again, until the player cancels or the purchase succeeds.
 */
using System;
using static Velnotia.Core.AppModel;
using Velnotia.Localization;
using Velnotia.UI.Notification;
using TMPro;

namespace Velnotia.Shop
{
    public static class PurchaseViewHelper
    {
        public static void HandleSuccessPurchase(string sku, Core.Dto.Store.StoreItemDto storeItemDto)
        {
            var title = Localizer.Localize("PurchaseSuccessTitleKey");
            var desc = Localizer.Localize("PurchaseSuccessDescKey");
            // Coin and boost rewards replace the generic description with a formatted one. Any
            // other reward keeps the generic text.
            if (storeItemDto.Reward.IsCoins)
            {
                desc = Localizer.Localize("PurchaseSuccessCoinsDescKey");
                desc = string.Format(desc, storeItemDto.Reward.Coins);
            }
            else if (storeItemDto.Reward.IsExperieceBoost)
            {
                desc = Localizer.Localize("PurchaseSuccessBoostDescKey");
                // For example, 90000 seconds gives 1 day, 1 hour and 0 minutes. These values fill
                // placeholders 1 to 3, after the boost factor.
                TimeSpan t = TimeSpan.FromSeconds(storeItemDto.Reward.ExperieceBoostSeconds);
                desc = string.Format(desc, storeItemDto.Reward.ExperieceBoostFactor, t.Days, t.Hours, t.Minutes);
            }

            NotificationWindowUIController.I.OpenOk(title, desc, () =>
            {
                NotificationWindowUIController.I.CloseCurrentWindow();
            });

            AnalyticsController.PurchasedShopItem(sku);
        }
        

        public static void HandleFailedPurchase(string sku, Core.Dto.Store.StoreItemDto storeItemDto, string reason, Action retryCallback = null)
        {
            var title = Localizer.Localize("PurchaseFailedTitleKey");
            var desc = Localizer.Localize("PurchaseFailedDescKey");


            // Logged as soon as the dialog appears. ProceedRetryBuyShopItem is logged only if the
            // player picks retry.
            AnalyticsController.RetryBuyShopItem(sku);

            NotificationWindowUIController.I.OpenOkCancel(title, desc, () =>
            {
                AnalyticsController.ProceedRetryBuyShopItem(sku);
                NotificationWindowUIController.I.CloseCurrentWindow();
                if (retryCallback != null)
                {
                    retryCallback();
                }
                else
                {
                    HandleStorePurchase(sku, storeItemDto);
                }
            },
            () =>
            {
                NotificationWindowUIController.I.CloseCurrentWindow();
            }, Localizer.Localize("RetryKey"));

            // Only an empty reason is skipped, so a null reason is still logged.
            if (reason != string.Empty)
            {
                AnalyticsController.FailedBuyShopItem(sku, reason, false);
            }
        }

        public static void HandleStorePurchase(string sku, Core.Dto.Store.StoreItemDto storeItemDto)
        {
            AnalyticsController.ProceedBuyShopItem(sku);
            // Each callback fires later, when the store reports the result.
            Core.AppModel.Store.BuyProduct(sku, () =>
            {
                HandleSuccessPurchase(sku, storeItemDto);
            }, (reason) =>
            {
                HandleFailedPurchase(sku, storeItemDto, reason);
            });
        }
    }
}
