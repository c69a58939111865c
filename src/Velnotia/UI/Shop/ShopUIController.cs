/*
 * Drives the shop window as a singleton. One frame after start it wires the coin readout, the tab
 * bar and the inbox badge events. While enabled it shows a processing overlay during store
 * purchases. Tab clicks set the active category and refresh the content container, and
 * Open(category) reaches the same path by invoking a tab's button. The two lazy properties let
 * other components reach the child controllers before Start runs, and they fill the same fields
 * Start assigns.
 */
using Velnotia.Core;
using static Velnotia.Core.AppModel;
using Velnotia.Localization;
using Velnotia.Shop;
using Velnotia.Storage;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Velnotia.UI.Shop
{
    public class ShopUIController : AbstractUIController
    {
        /// <summary>
        /// Set in Awake to the first instance; any later duplicate removes its own component.
        /// </summary>
        public static ShopUIController I;
        static UnityLogger.ILog Log;

        static ShopUIController()
        {
            Log = UnityLogger.LogManager.GetLogger("ShopUIController");
            Log.Color = Color.magenta;
        }

        public ShopMainUIContainerController ShopMainUiContainerController => _shopContentController ?? (_shopContentController = GetComponentInChildren<ShopMainUIContainerController>(true));
        public ShopNavigationUIController ShopNavigationUiController => _shopNavigationUiController ?? (_shopNavigationUiController = GetComponentInChildren<ShopNavigationUIController>(true));

        [SerializeField]
        private GameObject _purchaseProcess;

        [SerializeField]
        private TextMeshProUGUI _coins;

        [SerializeField]
        private Button _topCoinsButton;

        private ShopMainUIContainerController _shopContentController;
        private ShopNavigationUIController _shopNavigationUiController;
        /// <summary>
        /// Category that Open() restores; it holds the enum's default value until a tab is clicked.
        /// </summary>
        private ShopCategory m_ActiveCategory;

        /// <summary>
        /// Purchase handlers are attached only while the shop is enabled and are removed in
        /// OnDisable, so a disabled shop never toggles the overlay.
        /// </summary>
        private void OnEnable()
        {
            AppModel.Store.OnProductPurchaseStart += ShowProcessingWindow;
            AppModel.Store.OnProductPurchaseFail += HideProcessingWindow;
            AppModel.Store.OnProductPurchaseSuccess += HideProcessingWindow;
        }

        private void OnDisable()
        {
            AppModel.Store.OnProductPurchaseStart -= ShowProcessingWindow;
            AppModel.Store.OnProductPurchaseFail -= HideProcessingWindow;
            AppModel.Store.OnProductPurchaseSuccess -= HideProcessingWindow;
        }

        private void Awake()
        {
            if (I != null && I != this)
            {
                // Destroys only this component, not its GameObject.
                Destroy(this);
                return;
            }

            I = this;
        }

        private IEnumerator Start()
        {
            // All wiring waits for the end of the first frame. Open called before then uses fields
            // that are still null, unless the lazy properties have filled them.
            yield return new WaitForEndOfFrame();
            RpgData.Coins.AddChangeListener(OnMoneyChanged);
            // Shows the current balance straight away instead of waiting for a change.
            OnMoneyChanged();

            _shopContentController = GetComponentInChildren<ShopMainUIContainerController>(true);
            _shopNavigationUiController = GetComponentInChildren<ShopNavigationUIController>(true);
            _shopNavigationUiController.OnButtonClicked += OnNavigationBtnClicked;
            // The click handler is subscribed before Init, and Init fills the tab badges using the
            // content controller passed here.
            _shopNavigationUiController.Init(_shopContentController);

            _topCoinsButton.onClick.AddListener(OnTopMoneyClicked);

            ShopController.I.OnAddedToInbox += IncInboxBadge;
            ShopController.I.OnTakeFromInbox += DecInboxBadge;
        }

        private void OnDestroy()
        {
            RpgData.Coins.RemoveChangeListener(OnMoneyChanged);
        }

        /// <summary>
        /// Opens the shop, then invokes the tab's onClick listeners as a tap would. GetButton
        /// returns null for a category with no tab, so the category must have one.
        /// </summary>
        public void Open(ShopCategory category)
        {
            Open();
            var button = _shopNavigationUiController.GetButton(category);
            button.Button.onClick.Invoke();
        }

        public override void Open()
        {
            AppModel.AnalyticsController.Shop(true);
            // Refreshes the content for the last chosen category before the window shows.
            _shopContentController.UpdateView(m_ActiveCategory);
            base.Open();
        }

        public override void Close()
        {
            AppModel.AnalyticsController.Shop(false);
            base.Close();
        }

        /// <summary>
        /// Shows the stored unseen count, which the shop controller raises before the event; the
        /// items loaded at start are in it already.
        /// </summary>
        private void IncInboxBadge(InboxItemDto item)
        {
            var button = _shopNavigationUiController.GetButton(ShopCategory.Inbox);
            button.UpdateView(ShopController.I.GetNewItemsAmount(ShopCategory.Inbox));
        }

        /// <summary>
        /// Lowers the inbox badge by one directly instead of recounting from ShopController.
        /// </summary>
        private void DecInboxBadge(InboxItemDto item)
        {
            var button = _shopNavigationUiController.GetButton(ShopCategory.Inbox);
            button.DecBadge();
        }

        /// <summary>
        /// Stores the category so a later Open() shows the same tab again.
        /// </summary>
        private void OnNavigationBtnClicked(NavigationCategoryItem navItem)
        {
            m_ActiveCategory = navItem.ShopCategory;
            _shopContentController.UpdateView(navItem.ShopCategory);
        }

        private void HideProcessingWindow()
        {
            _purchaseProcess.SetActive(false);
        }

        /// <summary>
        /// Overload for events whose handler takes a string; the argument is ignored.
        /// </summary>
        private void HideProcessingWindow(string a)
        {
            HideProcessingWindow();
        }

        private void ShowProcessingWindow()
        {
            _purchaseProcess.SetActive(true);
        }

        /// <summary>
        /// Sends the top coin button to the Money tab through the same onClick path as a tap.
        /// </summary>
        private void OnTopMoneyClicked()
        {
            var button = _shopNavigationUiController.GetButton(ShopCategory.Money);
            button.Button.onClick.Invoke();
        }

        private void OnMoneyChanged()
        {
            _coins.text = RpgData.Coins.Get().ToString();
        }
    }
}
