/*
 * Base view for a store offer tied to an IAP SKU. Start caches the button, runs Init, and
 * subscribes to store initialization so the price label can be filled once product metadata
 * exists. Init loads the offer's StoreItemDto by SKU name, then sets the icon and the localized
 * title and description, hides the offer if the DTO is inactive, and shows the price if the store
 * is already initialized. Subclasses override Init, OnBtnAction and LocalizePrice; a plain click
 * records an analytics start and hands the SKU and DTO to PurchaseViewHelper without a
 * confirmation step.
 */
using Velnotia.Analytics;
using Velnotia.Core;
using Velnotia.Core.Dto.Store;
using Velnotia.Core.IAP;
using Velnotia.Core.Utils;
using Velnotia.Shop;
using I2.Loc;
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
    public class BasicShopOffer : ShopItem
    {
        private static ILog Log = LogManager.GetLogger("BasicShopOffer");

        [SerializeField]
        protected Localize _titleLocalize;
        [SerializeField]
        protected Localize _descriptionLocalize;
        [SerializeField]
        protected Image _icon;

        [SerializeField]
        protected TextMeshProUGUI _priceText;

        protected string _price;

        [SerializeField]
        protected IAPSKU sku;

        protected StoreItemDto _storeItemDto;

        private Button _button;

        //cache
        private TextMeshProUGUI _titleText;
        private TextMeshProUGUI _descText;
        /// <summary>
        /// Reads back whatever text the localized title label currently shows, caching the
        /// TextMeshPro component on first use; subclasses pass this text to their dialogs.
        /// </summary>
        protected string Title
        {
            get
            {
                if (_titleText == null)
                {
                    _titleText = _titleLocalize.GetComponent<TextMeshProUGUI>();
                }
                return _titleText.text;
            }
        }

        protected string Description
        {
            get
            {
                if (_descText == null)
                {
                    _descText = _descriptionLocalize.GetComponent<TextMeshProUGUI>();
                }
                return _descText.text;
            }
        }

        /// <summary>
        /// Null until LocalizePrice has run, which needs the store to be initialized.
        /// </summary>
        public string Price => _price;

        protected virtual void Start()
        {
            _button = this.GetComponent<Button>();
            _button.onClick.AddListener(OnBtnAction);

            Init();

            // Subscribed after Init so that a store which initializes later still fills the price;
            // OnDestroy removes the same handler.
            AppModel.Store.OnInitializedSuccessful += LocalizePrice;
        }

        protected virtual void OnDestroy()
        {
            AppModel.Store.OnInitializedSuccessful -= LocalizePrice;
        }

        protected virtual void Init()
        {
            InitBase();
        }

        protected void InitBase()
        {
            // InitReward must run first, because every later step reads _storeItemDto.
            InitReward();
            InitIcon();
            LocalizeTitleAndDesc();
            if (!_storeItemDto.IsActive)
            {
                gameObject.SetActive(false);
            }
            if (AppModel.Store.IsInitialized)
            {
                LocalizePrice();
            }
        }

        protected virtual void OnBtnAction()
        {
            var shopItem = sku.ToString();
            AppModel.AnalyticsController.StartBuyShopItem(shopItem, false);
            PurchaseViewHelper.HandleStorePurchase(shopItem, _storeItemDto);
        }

        protected virtual void LocalizePrice()
        {
            // The SKU enum name serves as both the store product id and the StoreDto key.
            _price = AppModel.Store.GetProduct(sku.ToString()).metadata.localizedPriceString;
            _priceText.text = _price;
        }

        protected void InitReward()
        {
            _storeItemDto = AppModel.GameState.StoreDto.GetItem(sku.ToString());
        }

        protected void InitIcon()
        {
            // With no icon name, the prefab's own sprite is kept.
            if (!string.IsNullOrEmpty(_storeItemDto.IconName))
            {
                UltimateSurvival.ItemData rewardItem;
                MonoSingleton<GameController>.Instance.ItemDatabase.FindItemByName(_storeItemDto.IconName, out rewardItem);
                _icon.sprite = rewardItem.Icon;
            }
        }

        protected void LocalizeTitleAndDesc()
        {
            try
            {
                _titleLocalize.SetTerm(_storeItemDto.TitleKey);
                _descriptionLocalize.SetTerm(_storeItemDto.DescKey);
            }
            catch (Exception)
            {
                Log.InfoF(">>>>>>>>> {0} {1}", name, sku.ToString());
            }
        }
    }
}
