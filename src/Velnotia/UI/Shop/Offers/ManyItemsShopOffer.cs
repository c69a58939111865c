/*
 * Offer that runs the base setup and then lists its reward resources in the grid. Rewards that are
 * not resources, such as coins, leave the grid as the prefab has it.
 */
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
    public class ManyItemsShopOffer : BasicShopOffer {
        [SerializeField]
        protected GridController _gridController;

        protected override void Init()
        {
            InitBase();
            if (_storeItemDto.Reward.IsResources) {
                _gridController.Init(_storeItemDto.Reward.ResourceItems);
            }
        }
    }
}
