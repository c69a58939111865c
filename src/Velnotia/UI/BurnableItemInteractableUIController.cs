/*
 * Drives the furnace-style window for a BurnableItemInteractable. Opening binds the input, fuel
 * and output containers to the item's holders, mirrors its burning flag into IsBurning, sets what
 * the input and fuel slots accept, and loads the workstation's recipes for the recipe button.
 * SubscribeForInventorySlots registers drag handlers on the inventory and furnace slots: they
 * record the item pressed and highlight which input and fuel slots would take it. One instance is
 * kept in I, and Awake must run before OpenSpecific so the Input and Fuel containers are already
 * found.
 */
namespace Velnotia.UI
{
    using System.Collections.Generic;
    using Velnotia.Localization;
    using TMPro;
    using UltimateSurvival;
    using UltimateSurvival.GUISystem;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityLogger;

    public class BurnableItemInteractableUIController : SkipableProgressUIController<BurnableItemInteractable>
    {
        private static ILog Log = LogManager.GetLogger("BurnableItemInteractableUIController");

        [SerializeField]
        private ItemContainer m_LootContainer;

        [SerializeField]
        private TextMeshProUGUI _title;


        /// <summary>
        /// Local copy of the open item's burning flag, set in OpenSpecific and kept in step
        /// afterwards by OnChanged_IsBurning.
        /// </summary>
        public Value<bool> IsBurning = new BoolValue(false);

        /// <summary>
        /// Holds only the input and fuel containers; the loot container is left out, so drag hints
        /// never light its slots.
        /// </summary>
        private readonly List<ItemContainer> _containers = new List<ItemContainer>();

        private ItemContainer m_Input;
        private ItemContainer m_Fuel;

        private SavableItem _selectedItem;

        private List<RecipeItem> _recipesList;

        /// <summary>
        /// The single live instance, set in Awake; any later duplicate removes itself there.
        /// </summary>
        public static BurnableItemInteractableUIController I;

        static BurnableItemInteractableUIController()
        {
            Log.Color = Color.green;
        }

        protected override void Awake()
        {
            if (I != null && I != this)
            {
                // Destroys only this component, not its GameObject, and returns before base.Awake,
                // so the duplicate never runs base initialization.
                Destroy(this);
                return;
            }
            I = this;

            base.Awake();
            // Both containers are found by the child names Input and Fuel under this transform.
            m_Input = transform.FindDeepChild("Input").GetComponent<ItemContainer>();
            m_Fuel = transform.FindDeepChild("Fuel").GetComponent<ItemContainer>();

            _containers.Add(m_Input);
            _containers.Add(m_Fuel);
        }

        /// <summary>
        /// Each call adds the three handlers again to every inventory container and both furnace
        /// containers, so every call should be matched by one UnsubscribeForInventorySlots.
        /// </summary>
        public void SubscribeForInventorySlots()
        {
            InventoryUIController.I.ItemContainers.ForEach(x =>
            {
                x.Slot_PointerDown += OnPointerDown;
                x.Slot_BeginDrag += OnBeginDrag;
                x.Slot_EndDrag += OnEndDrag;
            });

            _containers.ForEach(x =>
            {
                x.Slot_PointerDown += OnPointerDown;
                x.Slot_BeginDrag += OnBeginDrag;
                x.Slot_EndDrag += OnEndDrag;
            });
        }

        public void UnsubscribeForInventorySlots()
        {
            InventoryUIController.I.ItemContainers.ForEach(x =>
            {
                x.Slot_PointerDown -= OnPointerDown;
                x.Slot_BeginDrag -= OnBeginDrag;
                x.Slot_EndDrag -= OnEndDrag;
            });

            _containers.ForEach(x =>
            {
                x.Slot_PointerDown -= OnPointerDown;
                x.Slot_BeginDrag -= OnBeginDrag;
                x.Slot_EndDrag -= OnEndDrag;
            });
        }

        public void OnBtnAction()
        {
            // Shows the list from the last InitRecipes, so it reflects the furnace most recently
            // opened.
            Notification.NotificationWindowUIController.I.OpenRecipes(m_CurrentItem.WorkstationName.GetName(),
                string.Empty, _recipesList, Notification.NotificationWindowUIController.I.CloseCurrentWindow, null);
        }

        public override void Open(BurnableItemInteractable item)
        {
            // The title is written only when the window is not already open.
            if (!m_Opened)
            {
                _title.text = item.WorkstationName.GetName();
            }

            base.Open(item);
        }

        protected override void OpenSpecific()
        {
            // Listens to the item's burning flag, removed first so reopening the same furnace
            // listens once; the local IsBurning is then seeded by hand because the listener fires
            // only on later changes.
            m_CurrentItem.IsBurning.RemoveChangeListener(OnChanged_IsBurning);
            m_CurrentItem.IsBurning.AddChangeListener(OnChanged_IsBurning);
            m_Input.Setup(m_CurrentItem.InputHolder);
            m_Fuel.Setup(m_CurrentItem.FuelHolder);
            m_LootContainer.Setup(m_CurrentItem.OutputHolder);
            IsBurning.Set(m_CurrentItem.IsBurning.Get());
            InitRecipes(m_CurrentItem.WorkstationName);

            // Clearing first stops requirements from a previously opened furnace from piling up.
            // Only the first slot of each container is changed: the input slot gets the
            // workstation name and input property, and the fuel slot gets only the fuel property.
            m_Input.Slots[0].RequiredProperties.List.Clear();
            m_Input.Slots[0].RequiredProperties.List.Add(m_CurrentItem.WorkstationName);
            m_Input.Slots[0].RequiredProperties.List.Add(m_CurrentItem.InputPropertyName);
            m_Fuel.Slots[0].RequiredProperties.List.Clear();
            m_Fuel.Slots[0].RequiredProperties.List.Add(m_CurrentItem.FuelPropertyName);
        }

        protected override int GetSkipPrice()
        {
            return Core.AppModel.GameState.InGameConfig.PriceToSkipCrafting;
        }

        private void InitRecipes(string workstationName)
        {
            Log.Info("recepies: " + workstationName);
            // Asks the item database for this workstation's input elements and logs each one;
            // OnBtnAction reads the stored list later.
            _recipesList = MonoSingleton<GameController>.Instance.ItemDatabase.GetInputElements(workstationName);
            foreach (RecipeItem info in _recipesList)
            {
                Log.Info(info.ToString());
            }
        }

        private void OnChanged_IsBurning()
        {
            IsBurning.Set(m_CurrentItem.IsBurning.Get());
        }

        private void OnPointerDown(PointerEventData data, Slot slot)
        {
            // Records the item under the pointer, which is null for an empty slot; OnBeginDrag
            // reads it.
            _selectedItem = slot.CurrentItem;
        }

        private void OnBeginDrag(PointerEventData data, Slot slot, ItemContainer collection)
        {
            // Marks each input and fuel slot by whether it allows the pressed item; with no item
            // pressed, no hint changes.
            _containers.ForEach(x => { x.Slots.ForEach(y => { if (_selectedItem != null) y.Hint(y.AllowsItem(_selectedItem)); }); });
        }

        private void OnEndDrag(PointerEventData data, Slot slot, ItemContainer collection)
        {
            // Clears every hint in both containers when any drag ends, whether or not a hint was
            // set.
            _containers.ForEach(x => { x.Slots.ForEach(y => { y.Hint(false); }); });
        }
    }
}
