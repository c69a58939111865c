/*
 * Offer for a pack whose grid previews the pack's contents instead of the reward list. The name of
 * the first reward item selects the pack config.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Velnotia.Dto;
using UnityEngine.Purchasing;
using I2.Loc;
using Velnotia.UI.Notification;
using Velnotia.Core.Dto.Store;
using Velnotia.Core;
using Velnotia.Core.Utils;
using Velnotia.Core.IAP;
using Velnotia.Core.Ads;
using Velnotia.Localization;
using Velnotia.Analytics;
using Velnotia.Shop;

namespace Velnotia.UI.Shop.Offers
{
    public class PackItemShopOffer : ManyItemsShopOffer
    {
        private const int PreviewCount = 8;

        protected override void Init()
        {
            InitBase();
            var rewardItems = new List<SimpleItemDto>();
            var reward = _storeItemDto.Reward.ResourceItems[0];
            var pack = AppModel.GameState.PackConfig.GetPack(reward.ItemName);
            rewardItems.AddRange(pack.ExtremelyRareItems);
            rewardItems.AddRange(pack.VeryRareItems);
            rewardItems.AddRange(pack.RareItems);
            // Pads the preview to eight entries with commons picked at random, repeats allowed;
            // for example, 1 extremely rare, 2 very rare and 2 rare items leave 3 common picks. If
            // the rarer lists already reach eight, no commons are added and the grid shows its
            // overflow count.
            for (int i = rewardItems.Count; i < PreviewCount; i++)
            {
                rewardItems.Add(
                    pack.CommonItems[
                        Random.Range(0, pack.CommonItems.Count)
                        ]
                    );
            }
            _gridController.Init(rewardItems);
        }
    }
}
