/*
 * Drives the crafting screen. ShowCategory fills a pooled set of blueprint slots with one
 * category's recipes, Select marks one slot, and Refresh redraws that slot and the details panel.
 * The learn, craft and skip buttons change RpgData and the inventory through
 * InventoryUIController, then call Refresh. Only one craft runs at a time; it is held in _crafting
 * from the start until OnCrafted, which the progress bar or the skip button calls.
 */
using System.Collections.Generic;
using System.Linq;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using Velnotia.Core;
using Velnotia.Core.Ads;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI.Shop;

namespace Velnotia.UI
{
    /// <summary>
    /// The crafting screen: the recipes of the chosen category as blueprint slots, and the details
    /// panel of the chosen recipe. A recipe is learned once with learn points, then crafted from the
    /// inventory's ingredients: they leave at once, the item arrives when the progress bar is full,
    /// or at once when the wait is skipped for coins.
    /// </summary>
    public class CraftingUIController : AbstractUIController
    {
        /// <summary>
        /// The single live instance; Awake keeps the first one and destroys this component on any
        /// later copy.
        /// </summary>
        public static CraftingUIController I;

        [SerializeField] private CraftingDetailsUIController _details;
        [SerializeField] private BlueprintSlot _blueprintTemplate;
        [SerializeField] private SkipButtonController _skipButton;

        /// <summary>
        /// Slot pool cloned from the template. It only grows, and slots beyond the current
        /// category's count are hidden.
        /// </summary>
        private readonly List<BlueprintSlot> _blueprints = new List<BlueprintSlot>();
        private List<CraftingCategory> _categories;
        private CraftingCategory _category;
        private BlueprintSlot _selected;
        /// <summary>
        /// The item being crafted. It is non-null from CraftBtnAction until OnCrafted, and its
        /// ingredients have already left the inventory by then.
        /// </summary>
        private ItemData _crafting;

        private ItemDatabase Database { get { return MonoSingleton<InventoryController>.Instance.Database; } }

        /// <summary>Recipes open at the player's level, not learned yet, that the learn points pay for.</summary>
        public int UnlearnedRecipesCount
        {
            get
            {
                // Property gives 0 for a missing property, so such a recipe counts as open and
                // free. Example: at level 5 with 3 points, an unlearned recipe with Unlock Level 4
                // and Learn Points 2 counts, while one asking 4 points does not.
                return Recipes.Count(x => Property(x, "Unlock Level") <= RpgData.PlayerLevel.Get()
                    && !RpgData.IsLearned(x.Name) && Property(x, "Learn Points") <= RpgData.LearnPoints.Get());
            }
        }

        private IEnumerable<ItemData> Recipes
        {
            // A recipe is any item whose recipe needs at least one ingredient.
            get { return Database.Items.Where(x => x.Recipe.RequiredItems.Length > 0); }
        }

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;

            // Inactive categories are included, and each one's Selected event switches the slots.
            _categories = GetComponentsInChildren<CraftingCategory>(true).ToList();
            _categories.ForEach(x => x.Selected.AddListener(ShowCategory));
            _blueprintTemplate.gameObject.SetActive(false);
            _skipButton.Button.onClick.AddListener(SkipBtnAction);
        }

        public override void Open()
        {
            // Checked while m_Opened is still unchanged, before base.Open runs.
            if (!m_Opened)
            {
                AppModel.AdController.ShowInterstitial(AdTags.CraftingOpen);
            }
            base.Open();
            // Keeps the last category across openings; with no categories at all, ShowCategory
            // gets null and lists every recipe.
            ShowCategory(_category ?? _categories.FirstOrDefault());
        }

        public void LearnBtnAction()
        {
            var item = _selected.ItemData;
            var price = Property(item, "Learn Points");
            // Checking first keeps the points from going negative: with 3 points and a price of 4,
            // only the notice shows.
            if (RpgData.LearnPoints.Get() < price)
            {
                _details.ShowNotification("NotEnoughLearnPointsKey");
                return;
            }
            // Learned first: the crafting badge recounts the unlearned recipes on the points' change.
            RpgData.LearnBlueprint(item.Name);
            RpgData.LearnPoints.Set(RpgData.LearnPoints.Get() - price);
            AppModel.AnalyticsController.CraftItem(item.Name, true);
            Refresh();
        }

        public void CraftBtnAction()
        {
            var item = _selected.ItemData;
            // A second craft is refused while one runs, before the resources are even checked.
            if (_crafting != null)
            {
                _details.ShowNotification("CraftingInProgressKey");
                return;
            }
            if (!InventoryUIController.I.IsEnoughResourcesToCraft(item))
            {
                _details.ShowNotification("NotEnoughResourcesKey");
                return;
            }
            int removed;
            // The ingredients leave now, not when the craft ends; the removed count is not read.
            foreach (var required in item.Recipe.RequiredItems)
            {
                InventoryUIController.I.RemoveItem(required.Name, required.Amount, out removed);
            }
            _crafting = item;
            // The bar fills from 0 over the recipe's Duration and is given OnCrafted as its finish
            // callback.
            _details.ProgressBar.Init(0f, item.Recipe.Duration, OnCrafted);
            _details.ProgressBar.StartFill();
            _skipButton.Init(AppModel.GameState.InGameConfig.PriceToSkipCrafting);
            _skipButton.gameObject.SetActive(true);
            Refresh();
        }

        /// <summary>Pays the skip price and finishes the craft at once; without the coins the shop opens on money.</summary>
        public void SkipBtnAction()
        {
            var price = AppModel.GameState.InGameConfig.PriceToSkipCrafting;
            // Without a running craft, the skip does nothing and charges nothing.
            if (_crafting == null)
            {
                return;
            }
            if (RpgData.Coins.Get() < price)
            {
                ShopUIController.I.Open(ShopCategory.Money);
                return;
            }
            // Example: a price of 10 with 25 coins leaves 15. The fill is then stopped, and
            // OnCrafted runs directly, the same end a full bar reaches.
            RpgData.Coins.Set(RpgData.Coins.Get() - price);
            _details.ProgressBar.StopFill();
            OnCrafted();
        }

        private void OnCrafted()
        {
            var item = _crafting;
            // Cleared first, so a new craft may start even when the inventory cannot take this
            // item.
            _crafting = null;
            _skipButton.gameObject.SetActive(false);
            _details.ProgressBar.SetProgress(0f);
            int added;
            InventoryUIController.I.AddItem(item.Name, 1, out added);
            AppModel.AnalyticsController.CraftItem(item.Name);
            // An added count of 0 means the inventory took nothing, and the notice tells the
            // player so.
            if (added == 0)
            {
                _details.ShowNotification("InventoryFullKey");
            }
            Refresh();
        }

        private void ShowCategory(CraftingCategory category)
        {
            _category = category;
            var items = Recipes.Where(x => category == null || category.HasCategory(x.Category)).ToList();
            while (_blueprints.Count < items.Count)
            {
                var slot = Instantiate(_blueprintTemplate, _blueprintTemplate.transform.parent);
                slot.PointerDown += OnBlueprintPointerDown;
                _blueprints.Add(slot);
            }
            for (int i = 0; i < _blueprints.Count; i++)
            {
                _blueprints[i].gameObject.SetActive(i < items.Count);
                if (i < items.Count)
                {
                    _blueprints[i].name = "Blueprint" + items[i].Name;
                    _blueprints[i].Init(items[i]);
                }
            }
            // Keeps the old selection if its item is visible in this category; otherwise it takes
            // the first slot, or none when the category is empty. Switching to a list without the
            // chosen recipe therefore selects that list's first recipe.
            Select(_blueprints.FirstOrDefault(x => x.gameObject.activeSelf && _selected != null && x.ItemData == _selected.ItemData)
                ?? (items.Count > 0 ? _blueprints[0] : null));
        }

        private void OnBlueprintPointerDown(PointerEventData data, BlueprintSlot slot)
        {
            Select(slot);
        }

        private void Select(BlueprintSlot slot)
        {
            if (_selected != null)
            {
                _selected.Higlight(false);
            }
            _selected = slot;
            // With no slot, the details panel hides and Refresh is skipped.
            _details.gameObject.SetActive(slot != null);
            if (slot != null)
            {
                slot.Higlight(true);
                Refresh();
            }
        }

        /// <summary>Redraws the chosen recipe (lock, learn or craft, ingredient counts) and its slot.</summary>
        private void Refresh()
        {
            if (_selected == null)
            {
                return;
            }
            // The slot is re-initialised so its look follows learning or crafting.
            _selected.Init(_selected.ItemData);
            _details.ShowDetails(_selected.ItemData);
            _details.SetCraftHiglight(InventoryUIController.I.IsEnoughResourcesToCraft(_selected.ItemData));
        }

        private static int Property(ItemData item, string name)
        {
            var property = item.PropertyValues.FirstOrDefault(x => x.Name == name);
            // Only the first property with that name counts, and a missing one reads as 0.
            return property != null ? property.Int.Current : 0;
        }
    }
}
