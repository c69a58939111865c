/*
 * Fills the crafting details panel for one item: icon, localized name and description,
 * required-item slots with the player's current counts, and a state picked from level and learned
 * status. Start caches the item database, the slot components and the notification animator, so
 * ShowDetails and ShowNotification rely on Start having run. The panel ends in one of three
 * states: locked with the required level shown, a craft button for learned recipes, or a learn
 * button with its point price.
 */
using Velnotia.Localization;
using Velnotia.Storage;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityLogger;

namespace Velnotia.UI
{
    public class CraftingDetailsUIController : MonoBehaviour
    {
        private static ILog Log;

        static CraftingDetailsUIController()
        {
            Log = LogManager.GetLogger("CraftingDetailsUIController");
            Log.Color = Color.cyan;
        }

        [SerializeField]
        private Image _image;

        [SerializeField]
        private TextMeshProUGUI _name;

        [SerializeField]
        private TextMeshProUGUI _description;

        [SerializeField]
        private Button _craftBtn;

        [SerializeField]
        private GameObject _craftingBtnHighlight;

        [SerializeField]
        private Button _learnBtn;

        [SerializeField]
        private TextMeshProUGUI _pointsPrice;

        [SerializeField]
        private TextMeshProUGUI _notificator;

        private ItemDatabase _database;

        private Animator _animator;

        [Header("Progress bar")]

        [SerializeField]
        private ProgressBar _progressBar;

        [SerializeField]
        private TextMeshProUGUI _levelReq;

        [SerializeField]
        private Image _locked;

        /// <summary>
        /// Pool of required-item slots in hierarchy order; a recipe with N required items uses the
        /// first N and leaves the rest hidden.
        /// </summary>
        private List<RequiredItemSlot> _slots = new List<RequiredItemSlot>();

        public ProgressBar ProgressBar
        {
            get
            {
                return _progressBar;
            }
        }

        private void Start()
        {
            _database = MonoSingleton<InventoryController>.Instance.Database;
            // Inactive slots are included, since ClearSlots deactivates every slot and ShowDetails
            // reactivates only the ones it fills.
            _slots = GetComponentsInChildren<RequiredItemSlot>(true).ToList();
            // The notificator text must carry an Animator, as ShowNotification fires its trigger.
            _animator = _notificator.GetComponent<Animator>();
        }

        public void SetCraftHiglight(bool state)
        {
            _craftingBtnHighlight.SetActive(state);
        }

        public void ShowDetails(ItemData itemData)
        {
            LocalizedItemKeys keys = LocalizerUtils.GetItemKeys(itemData.Name);

            _image.sprite = itemData.Icon;
            LocalizerUtils.Localize(_name, keys.NameKey);
            LocalizerUtils.Localize(_description, keys.DescriptionKey);

            Recipe recipe = itemData.Recipe;
           
            // Hiding every slot first keeps slots from a longer previous recipe from staying
            // visible.
            ClearSlots();

            // Six slots is the expected maximum; this only logs, and the loop below still runs for
            // every required item.
            if(recipe.RequiredItems.Length > 6) {
                Log.ErrF("Max slots number 6. item : {0} has {1}", itemData.Name, recipe.RequiredItems.Length);
            }

            for (int i = 0; i < recipe.RequiredItems.Length; i++)
            {
                var requiredItem = recipe.RequiredItems[i];

                _database.FindItemByName(requiredItem.Name, out ItemData data);
                RequiredItemSlot slot = _slots[i];
                if (slot == null) {
                    Log.InfoF("Null i {0}, count {1}", i, _slots.Count);
                }
                if (data == null) {
                    Log.InfoF("itemdata is null {0}", requiredItem.Name);
                }
                // The count is what the inventory holds when the panel opens, shown next to the
                // requirement in the slot.
                int count = InventoryUIController.I.GetItemCount(requiredItem.Name);
                slot.Init(requiredItem, data, count);
                slot.gameObject.SetActive(true);
            }

            // Both numbers come from the item's Unlock Level and Learn Points properties.
            int itemLevelReq = itemData.PropertyValues.FirstOrDefault(x => x.Name.Equals("Unlock Level")).Int.Current;
            int learnPoints = itemData.PropertyValues.FirstOrDefault(x => x.Name.Equals("Learn Points")).Int.Current;

            // The level check comes first: an item above the player's level shows the lock and
            // level text and hides both buttons even if it is learned. With Unlock Level 5, a
            // level-4 player sees the lock and a level-5 player passes.
            if (itemLevelReq > RpgData.PlayerLevel.Get())
            {
                _levelReq.gameObject.SetActive(true);
                _locked.gameObject.SetActive(true);
                string levelReqFormat = LocalizerUtils.GetName("LevelRequired");
                _levelReq.text = string.Format(levelReqFormat, itemLevelReq);

                _craftBtn.gameObject.SetActive(false);
                _learnBtn.gameObject.SetActive(false);
            }
            else
            {
                // Learned items get the craft button; unlearned ones get the learn button with the
                // point price beside it.
                if (RpgData.IsLearned(itemData.Name))
                {
                    _levelReq.gameObject.SetActive(false);
                    _locked.gameObject.SetActive(false);
                    _craftBtn.gameObject.SetActive(true);
                    _learnBtn.gameObject.SetActive(false);
                }
                else
                {
                    _levelReq.gameObject.SetActive(false);
                    _locked.gameObject.SetActive(false);

                    _craftBtn.gameObject.SetActive(false);
                    _learnBtn.gameObject.SetActive(true);
                    _pointsPrice.text = learnPoints.ToString();
                }
            }

        }

        /// <summary>
        /// Localizes the term into the single notification text and fires the animator's Show
        /// trigger; a new call replaces the text shown.
        /// </summary>
        public void ShowNotification(string term)
        {
            string msg = Localizer.Localize(term);

            _notificator.text = msg;
            _animator.SetTrigger("Show");
        }

        private void ClearSlots()
        {
            _slots.ForEach(x => x.gameObject.SetActive(false));
        }

    }
}
