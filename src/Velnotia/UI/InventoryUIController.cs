/*
 * Drives the inventory screen: a pocket container and an optional bag container, found among child
 * components and set up in Awake, hold the player's items. Add, remove and count requests go to
 * the pocket first and, for most of them, to the bag only while RpgData says a backpack is worn;
 * the work itself is handed to the shared InventoryController. Pointer-up on a slot selects and
 * highlights it, which shows the bottom action group, and the split, drop, remove, use and build
 * actions all act on that selected slot. Slot refreshes from both containers are forwarded through
 * Slot_Refreshed.
 */
using System.Collections.Generic;
using System.Linq;
using Velnotia.Core;
using Velnotia.Core.Ads;
using Velnotia.Localization;
using Velnotia.Storage;
using Velnotia.UI.Notification;
using Velnotia.UI.Shop;
using Velnotia.Shop;
using UltimateSurvival;
using UltimateSurvival.Building;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Velnotia.UI
{
    /// <summary>
    /// Only one instance is kept: Awake stores it in the static I, and any later instance removes
    /// this component from itself.
    /// </summary>
    public class InventoryUIController : AbstractUIController
    {
        private static readonly UnityLogger.ILog Log = UnityLogger.LogManager.GetLogger("InventoryUIController");

        /// <summary>
        /// Runs once per type, before first use, so every message from this class's logger gets the
        /// same colour.
        /// </summary>
        static InventoryUIController()
        {
            Log.Color = Color.green;
        }

        #region Public Members

        /// <summary>
        /// Re-sends the Slot_Refreshed messages of both the pocket and the bag, so listeners need
        /// only one subscription.
        /// </summary>
        public Message<Slot> Slot_Refreshed = new Message<Slot>();

        public static InventoryUIController I;

        #endregion Public Members

        #region Private Members
        [Space(10)]
        [Header("Inventory")]
        [SerializeField, Range(0, 15)]
        private int _pocketSize;

        [SerializeField]
        private Button _closeBtn;

        [SerializeField, Range(0, 15)]
        private int _bagSize;

        [SerializeField]
        private GameObject _bagStubView;

        [SerializeField]
        private InventoryBottomGroupUIController _bottomGroup;

        private readonly List<ItemContainer> _containers = new List<ItemContainer>();
        private List<ItemHolder> _pocketItemHolders;
        private List<ItemHolder> _bagItemHolders;
        /// <summary>
        /// Written only through SelectedSlot or HighlightSlot, so that the change hook and the
        /// highlight stay in step.
        /// </summary>
        private Slot _selectedSlot;

        #endregion Private Members

        #region Properties
        private Slot SelectedSlot
        {
            get { return _selectedSlot; }
            // A null value clears the selection without notifying the bottom group.
            set
            {
                _selectedSlot = value;

                if (_selectedSlot != null)
                {
                    OnSelectedSlotChanged(_selectedSlot);
                }
            }
        }

        public List<ItemContainer> ItemContainers
        {
            get { return _containers; }
        }

        public ItemContainer PocketContainer
        {
            get
            {
                // A linear search by name on each access; returns null, after logging an error, if
                // no child container is named exactly "Pocket".
                var value = _containers.FirstOrDefault(x => x.Name.Equals("Pocket"));
                if (value == null)
                {
                    Log.Err("Can't find container <b>Pocket</b>");
                }
                return value;
            }
        }
        public ItemContainer BagContainer
        {
            get
            {
                var value = _containers.FirstOrDefault(x => x.Name.Equals("Bag"));
                if (value == null)
                {
                    Log.Err("Can't find container <b>Bag</b>");
                }
                return value;
            }
        }
        #endregion Properties

        #region Unity Methods
        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }

            SetUpContainers();

            I = this;
        }
        #endregion Unity Methods

        /// <summary>
        /// Invokes the close button's onClick directly, so callbacks added with AddCloseListener
        /// run as though the button had been clicked.
        /// </summary>
        public void CloseBtnAction()
        {
            _closeBtn.onClick.Invoke();
        }

        public override void Open()
        {
            // The base class opens the view first, then an interstitial ad is requested under the
            // InventoryOpen tag.
            base.Open();
            AppModel.AdController.ShowInterstitial(AdTags.InventoryOpen);
        }

        public override void Close()
        {
            // Clears the selection before closing, so the highlight and the bottom group do not
            // persist to the next Open.
            HighlightSlot(null);
            base.Close();
        }

		private void Start()
		{
            RpgData.IsWearingBackPack.AddChangeListener(OnBagStateChanged);
            // Called once by hand so that the bag view matches the backpack state from the start,
            // not only after the first change.
            OnBagStateChanged();

			PocketContainer.Slot_PointerUp += InventorySlotPointerUp;
			BagContainer.Slot_PointerUp += InventorySlotPointerUp;
            Player.ConsumeItem.AddListener(OnItemConsumed);
		}

        private void OnDestroy()
        {
            RpgData.IsWearingBackPack.RemoveChangeListener(OnBagStateChanged);
        }
        #region Public Methods

        /// <summary>
        /// Each collection is asked about the whole amount on its own; a quantity that fits only
        /// when split across pocket and bag gives false.
        /// </summary>
        public bool CanAddItem(string itemName, int amount = 1)
        {
            return CanAddToCollection(itemName, amount, "Pocket")
                || (RpgData.IsWearingBackPack.Get() && CanAddToCollection(itemName, amount, "Bag"));
        }

        /// <summary>
        /// Returns true if the item went into the pocket, or failing that into the bag; the bag is
        /// not tried when no backpack is worn.
        /// </summary>
        public bool AddItem(SavableItem item)
        {
            var added = AddToPocket(item);
            if (!added && RpgData.IsWearingBackPack.Get())
            {
                added = AddToBag(item);
            }
            return added;
        }
        /// <summary>
        /// Whatever the pocket cannot take goes to the bag: for amount 10, if the pocket takes 6,
        /// the bag is asked for 4, and added ends at 6 plus whatever the bag took; without a
        /// backpack it stays at 6.
        /// </summary>
        public void AddItem(string itemName, int amount, out int added)
        {
            var addedToPocket = AddToPocket(itemName, amount);
            added = addedToPocket;
            if (addedToPocket >= amount)
            {
                return;
            }

            if (!RpgData.IsWearingBackPack.Get())
            {
                return;
            }

            added += AddToBag(itemName, amount - addedToPocket);
        }

        /// <summary>
        /// Unlike adding, removal falls through to the bag without checking whether a backpack is
        /// worn. For amount 5 with 3 taken from the pocket, the bag is asked for 2.
        /// </summary>
        public void RemoveItem(string itemName, int amount, out int removed)
        {
            var removedFromPocket = RemoveFromPocket(itemName, amount);
            removed = removedFromPocket;
            if (removedFromPocket >= amount)
            {
                return;
            }
            removed += RemoveFromBag(itemName, amount - removedFromPocket);
        }
        
        /// <summary>
        /// Items in the bag count only while a backpack is worn.
        /// </summary>
        public int GetItemCount(string name)
        {
            int count = PocketContainer.GetItemCount(name);
            if (RpgData.IsWearingBackPack.Get())
            {
                count += BagContainer.GetItemCount(name);
            }
            return count;
        }

        /// <summary>
        /// Each required item is compared against its total count from GetItemCount; a recipe with
        /// no required items gives true.
        /// </summary>
        public bool IsEnoughResourcesToCraft(ItemData itemData)
        {
            foreach (var req in itemData.Recipe.RequiredItems)
            {
                var count = GetItemCount(req.Name);
                if (req.Amount > count)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Halves the selected stack into a free holder, the original keeping the larger half: a
        /// stack of 7 gives itemStack 3, so the original keeps 4 and the new holder gets 3. Nothing
        /// happens when no holder is free or the stack has one item or fewer.
        /// </summary>
        public void SplitSelectedSlot()
        {
            var freeSlot = GetFreeSlot();
            if (freeSlot == null || SelectedSlot.CurrentItem.CurrentInStack <= 1)
            {
                return;
            }

            var savable = SelectedSlot.CurrentItem;
            int itemStack = SelectedSlot.CurrentItem.CurrentInStack / 2;

            // Set original item amount
            if (SelectedSlot.CurrentItem.CurrentInStack % 2 == 0)
            {
                SelectedSlot.CurrentItem.CurrentInStack = itemStack;
            }
            else
            {
                SelectedSlot.CurrentItem.CurrentInStack = itemStack + 1;
            }

            // Create new item
            int added;
            freeSlot.TryAddItem(savable.ItemData, itemStack, out added);

            SelectedSlot.Higlight(false);
            _bottomGroup.gameObject.SetActive(false);
        }

        /// <summary>
        /// Asks for confirmation, then drops the selected item through InventoryController and
        /// hides the action group.
        /// </summary>
        public void DropSelectedSlot()
        {
            var titleDesc = LocalizerUtils.GetTitleAndDesc("DropItem");
            NotificationWindowUIController.I.OpenOkCancel(titleDesc.Title, titleDesc.Desc,
                    delegate
                    {
                        NotificationWindowUIController.I.CloseCurrentWindow();

                        // Checked again inside the callback because the selection can change while
                        // the dialog is open; Close, for example, sets it to null.
                        if (SelectedSlot == null)
                        {
                            return;
                        }

                        MonoSingleton<InventoryController>.Instance.Try_DropItem(SelectedSlot.CurrentItem, SelectedSlot);

                        SelectedSlot.Higlight(false);
                        _bottomGroup.gameObject.SetActive(false);
                    },
                    delegate { NotificationWindowUIController.I.CloseCurrentWindow(); },
                    Localizer.Localize("YesKey"),
                    Localizer.Localize("NoKey"));
        }

        /// <summary>
        /// After confirmation, removes the selected item; if that slot is the first slot of the
        /// character's main tool, the character UI is told to clear the main tool as well.
        /// </summary>
        public void RemoveSelectedSlot()
        {
            var titleDesc = LocalizerUtils.GetTitleAndDesc("RemoveItem");
            NotificationWindowUIController.I.OpenOkCancel(titleDesc.Title, titleDesc.Desc,
                    delegate {
                        NotificationWindowUIController.I.CloseCurrentWindow();

                        if (SelectedSlot == null)
                        {
                            return;
                        }

                        MonoSingleton<InventoryController>.Instance.TryRemoveItem(SelectedSlot.CurrentItem);

                        SelectedSlot.Higlight(false);
                        _bottomGroup.gameObject.SetActive(false);

                        if (SelectedSlot == CharacterUIController.I.MainTool.Slots[0])
                        {
                            CharacterUIController.I.UpdateMainTool(null, true);
                        }
                    },
                    delegate { NotificationWindowUIController.I.CloseCurrentWindow(); },
                    Localizer.Localize("YesKey"),
                    Localizer.Localize("NoKey"));
        }

        /// <summary>
        /// The slot consumes its item only when the player's ConsumeItem attempt succeeds;
        /// OnItemConsumed then empties the slot if its stack has reached zero.
        /// </summary>
        public void UseSelectedSlot()
        {
            if (SelectedSlot == null)
            {
                return;
            }

            var used = Player.ConsumeItem.Try(SelectedSlot);
            if (used)
            {
                SelectedSlot.Consume();
            }
        }

        /// <summary>
        /// Looks up the buildable object by the selected item's name, opens the building window on
        /// its furniture tab with that object prepared, and then closes the inventory.
        /// </summary>
        public void BuildSelectedSlot()
        {
            if (SelectedSlot == null)
            {
                return;
            }

            var piece = MonoSingleton<GameController>.Instance.BuildableDatabase.GetGameObject(SelectedSlot.CurrentItem.Name);
            WindowsUIConroller.I.OpenBuildable();
            BuildingPlanUIController.I.PrepareView(BuildingPlanUIController.Tab.Furniture, piece);
            WindowsUIConroller.I.CloseInventory();
        }

        public void AddCloseListener(UnityAction callback)
        {
            _closeBtn.onClick.AddListener(callback);
        }

        public void RemoveCloseListener(UnityAction callback)
        {
            _closeBtn.onClick.RemoveListener(callback);
        }

        public void RemoveAllCloseListeners()
        {
            _closeBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Returns false without moving anything if the bag holds more items than the pocket has
        /// empty holders, newHolder excluded; for example 3 bag items and 2 free pocket holders
        /// give false.
        /// </summary>
        public bool TryRepopulateBagEquipment(ItemHolder newHolder)
        {
            int freePocketCount = PocketContainer.ItemHolders.Count(x => newHolder != x && !x.HasItem);
            int bagCount = BagContainer.ItemHolders.Count(x => x.HasItem);

            if (bagCount > freePocketCount)
            {
                return false;
            }

            for (int i = 0; i < BagContainer.ItemHolders.Count; i++)
            {
                if (BagContainer.ItemHolders[i].HasItem)
                {
                    for (int j = 0; j < PocketContainer.ItemHolders.Count; j++)
                    {
                        if (!PocketContainer.ItemHolders[j].HasItem && newHolder != PocketContainer.ItemHolders[j])
                        {
                            PocketContainer.ItemHolders[j].SetItem(BagContainer.ItemHolders[i].CurrentItem);
                            BagContainer.ItemHolders[i].SetItem(null);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Collects names from both containers whether or not a backpack is worn; an item held in
        /// several holders appears once per holder.
        /// </summary>
        public List<string> GetAllPlaceable()
        {
            var nameList = new List<string>();

            foreach (var holder in PocketContainer.ItemHolders)
            {
                if (holder.HasItem 
                && holder.CurrentItem.HasProperty("Is Placeable"))
                {
                    nameList.Add(holder.CurrentItem.Name);
                }
            }

            foreach (var holder in BagContainer.ItemHolders)
            {
                if (holder.HasItem 
                && holder.CurrentItem.HasProperty("Is Placeable"))
                {
                    nameList.Add(holder.CurrentItem.Name);
                }
            }

            return nameList;
        }
        #endregion Public Methods

        #region Event Handlers
        /// <summary>
        /// Subscribed in Start to pointer-up on both the pocket and bag slots; the released slot
        /// becomes the selection.
        /// </summary>
        public void InventorySlotPointerUp(PointerEventData data, Slot slot)
        {
            HighlightSlot(slot);
        }
        public void InventorySlotRefresh(Slot slot)
        {
            HighlightSlot(slot);
        }

        public void OnMoneyBtnAction()
        {
            ShopUIController.I.Open(ShopCategory.Money);
        }
        #endregion Event Handlers

        #region Private Methods

        private bool AddToPocket(SavableItem item)
        {
            return AddToCollection(item, "Pocket");
        }
        private int AddToPocket(string itemName, int amount)
        {
            return AddToCollection(itemName, amount, "Pocket");
        }
        private int RemoveFromPocket(string itemName, int amount)
        {
            return RemoveFromCollection(itemName, amount, "Pocket");
        }
        
        private bool AddToBag(SavableItem item)
        {
            return AddToCollection(item, "Bag");
        }
        private int AddToBag(string itemName, int amount)
        {
            return AddToCollection(itemName, amount, "Bag");
        }
        private int RemoveFromBag(string itemName, int amount)
        {
            return RemoveFromCollection(itemName, amount, "Bag");
        }

        /// <summary>
        /// The out value from InventoryController is returned as the count actually added, which
        /// may be less than amount.
        /// </summary>
        private int AddToCollection(string itemName, int amount, string collection)
        {
            int added; 
            MonoSingleton<InventoryController>.Instance.AddItemToCollection(itemName, amount, collection, out added);
            return added;
        }
        private int RemoveFromCollection(string itemName, int amount, string collection)
        {
            int removed;
            MonoSingleton<InventoryController>.Instance.RemoveItemFromCollection(itemName, amount, collection, out removed);
            return removed;
        }
        private bool AddToCollection(SavableItem item, string collection)
        {
            return MonoSingleton<InventoryController>.Instance.TryAddItem(item, collection);
        }
        private bool CanAddToCollection(string itemName, int amount, string collection)
        {
            return MonoSingleton<InventoryController>.Instance.CanAddItem(itemName, amount, collection);
        }
        /// <summary>
        /// Reads the current backpack state each time, so it serves both as the change listener and
        /// as the initial sync in Start.
        /// </summary>
        private void OnBagStateChanged()
        {
            var equipped = RpgData.IsWearingBackPack.Get();
            BagContainer.gameObject.SetActive(equipped);
            _bagStubView.SetActive(!equipped);
        }
        /// <summary>
        /// The old slot is unhighlighted before SelectedSlot is replaced, so at most one slot
        /// appears highlighted. The action group shows only for a slot that holds an item, and a
        /// null or empty slot hides it.
        /// </summary>
        private void HighlightSlot(Slot slot)
        {
            if (SelectedSlot != null)
            {
                SelectedSlot.Higlight(false);
            }

            SelectedSlot = slot;

            if (SelectedSlot != null && SelectedSlot.HasItem)
            {
                SelectedSlot.Higlight(true);
                _bottomGroup.gameObject.SetActive(true);
            }
            else
            {
                _bottomGroup.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Listener on the player's ConsumeItem; when the consumed stack reaches 0 the holder is
        /// emptied and the highlight and action group are cleared, but SelectedSlot keeps pointing
        /// at the slot.
        /// </summary>
        private void OnItemConsumed(Slot slot)
        {
            if (slot.ItemHolder.CurrentItem.CurrentInStack == 0)
            {
                slot.ItemHolder.SetItem(null);
                slot.Higlight(false);
                _bottomGroup.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Passes the slot to the bottom group only if it has an item, so the group is not set up
        /// for empty slots.
        /// </summary>
        private void OnSelectedSlotChanged(Slot slot)
        {
            if (slot.HasItem == false)
            {
                return;
            }
            
            _bottomGroup.OnItemSelected(slot);
        }
        #endregion Private Methods

        #region Containers setup
        private void SetUpContainers()
        {
            // Includes inactive children, so the bag container is found even when its object
            // starts disabled.
            GetComponentsInChildren(true, _containers);

            PocketContainer.Setup(InventoryUtils.CreateListOfHolders(_pocketSize));
            BagContainer.Setup(InventoryUtils.CreateListOfHolders(_bagSize));

            PocketContainer.Slot_Refreshed.AddListener(OnSlotRefreshed);
            BagContainer.Slot_Refreshed.AddListener(OnSlotRefreshed);
        }

        private void OnSlotRefreshed(Slot slot)
        {
            Slot_Refreshed.Send(slot);
        }
        #endregion Containers setup

        #region Moving utils
        /// <summary>
        /// For a slot in the pocket or the bag, returns the first empty pocket holder, then the
        /// first empty bag holder if a backpack is worn. For a slot in any other container, returns
        /// an empty holder in that same container only. Returns null when nothing is free.
        /// </summary>
        private ItemHolder GetFreeSlot()
        {
            if (SelectedSlot.Parent == PocketContainer || SelectedSlot.Parent == BagContainer)
            {
                if (PocketContainer.ItemHolders.Any(x => !x.HasItem))
                {
                    return PocketContainer.ItemHolders.FirstOrDefault(x => !x.HasItem);
                }
                if (RpgData.IsWearingBackPack.Get())
                {
                    if (BagContainer.ItemHolders.Any(x => !x.HasItem))
                    {
                        return BagContainer.ItemHolders.FirstOrDefault(x => !x.HasItem);
                    }
                }
            }
            else
            {
                if (SelectedSlot.Parent.ItemHolders.Any(x => !x.HasItem))
                {
                    return SelectedSlot.Parent.ItemHolders.FirstOrDefault(x => !x.HasItem);
                }
            }
            return null;
        }
        #endregion Moving utils
    }
}
