/*
 * Shows one inbox entry. Init looks up the item's icon in the inventory database and writes its
 * count. OnLocalize picks the text and button label: the title and an open label for packs, the
 * description and a take label otherwise, and it reruns on every language change. Pressing the
 * button asks the shop controller to take the item and plays the inventory-full animation if the
 * take fails.
 */
using Velnotia.Core;
using Velnotia.Localization;
using Velnotia.Shop;
using I2.Loc;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    public class InboxItemView : ShopItem
    {
        private static readonly ILog Log;

        static InboxItemView()
        {
            Log = LogManager.GetLogger("InboxItemView");
            Log.Color = Color.cyan;
        }

        [SerializeField]
        private Image _icon;

        [SerializeField]
        private TextMeshProUGUI _count;

        [SerializeField]
        private TextMeshProUGUI _description;
        
        [SerializeField]
        private GameObject _inventoryFull;
        
        [SerializeField]
        private Button _button;
        
        [SerializeField]
        private Localize _buttonLocalize;
        
        private Animator _animator;
        
        private InboxItemDto _currentItem;

        public int Id
        {
            get { return _currentItem.Id; }
        }

        private void Start()
        {
            _button.onClick.AddListener(OnTakeAction);
            // The animator sits on the inventory-full object and is triggered only when a take is
            // refused.
            _animator = _inventoryFull.GetComponent<Animator>();
            // Added in Start and removed in OnDestroy, so a destroyed view stops receiving
            // language changes.
            LocalizationManager.OnLocalizeEvent += OnLocalize;
        }

        private void OnDestroy()
        {
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        public void Init(InboxItemDto item)
        {
            // A null item is logged and leaves the view showing its previous contents.
            if (item == null)
            {
                Log.Err("ItemData can't be null");
                return;
            }

            _currentItem = item;

            ItemData itemData;
            MonoSingleton<InventoryController>.Instance.Database.FindItemByName(_currentItem.ItemName, out itemData);
            _icon.sprite = itemData.Icon;
            _count.text = _currentItem.ItemCount.ToString();
            // Runs the text and label choice right away, so a new or updated item shows correct
            // text without waiting for a language change.
            OnLocalize();
        }

        private void OnLocalize()
        {
            var titleDesc = LocalizerUtils.GetTitleAndDesc(_currentItem.ItemName);
            if (AppModel.GameState.PackConfig.IsPack(_currentItem.ItemName))
            {
                _description.text = titleDesc.Title;
                _buttonLocalize.SetTerm("OpenKey");
            }
            else
            {
                _description.text = titleDesc.Desc;
                _buttonLocalize.SetTerm("TakeKey");
            }
        }

        private void OnTakeAction()
        {
            // On success nothing changes here; views are updated or removed through the
            // OnTakeFromInbox handler in InboxItemUIController.
            var taken = ShopController.I.Take(_currentItem);
            if (!taken)
            {
                Log.Info("OnTakeAction added false");
                _animator.SetTrigger("Show");
            }
        }
    }
}
