/*
 * Grants the reward of a purchased SKU as described in the StoreDto. Each reward flag is checked
 * on its own, so one product may add coins, start an XP boost and send items to the inbox.
 */
using System;
using UnityEngine.Purchasing;
using Velnotia.Core;
using Velnotia.Storage;
using UnityLogger;

namespace Velnotia.Shop
{
    /// <summary>Grants a store product's reward (coins, XP boost, items to the inbox).</summary>
    public static class StoreHelper
    {
        private static readonly ILog Log = LogManager.GetLogger("StoreHelper");

        public static void PurchaseProduct(string sku, ProductType type)
        {
            Log.InfoF("Reward of {0}", sku);
            var reward = AppModel.GameState.StoreDto.GetItem(sku).Reward;
            if (reward.IsCoins)
                RpgData.Coins.Set(RpgData.Coins.Get() + reward.Coins);
            if (reward.IsExperieceBoost)
            {
                // A new boost replaces the factor and restarts the expiry from now in UTC, so two
                // boosts bought in a row do not add their durations.
                RpgData.BoostFactor.Set(reward.ExperieceBoostFactor);
                RpgData.XpBoostExpiredDate = DateTime.UtcNow.AddSeconds(reward.ExperieceBoostSeconds);
            }
            if (reward.IsResources)
                foreach (var item in reward.ResourceItems)
                    ShopController.I.AddToInbox(item.ItemName, item.ItemCount, sku);
        }
    }
}
