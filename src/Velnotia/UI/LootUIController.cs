/*
 * Shows the contents of one loot object in a shared item container and lets the player move its
 * items into the inventory. Open binds the container to the object's item holders and sets the
 * title and the take-all button; Close calls CheckLoot on the bound object. Start wires slot
 * pointer-up and slot refresh events to InventoryUIController.I, so that controller must already
 * exist when Start runs. Every slot refresh re-evaluates whether the take-all button is enabled.
 */
using System.Linq;
using Velnotia.Localization;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Velnotia.UI
{
	public class LootUIController : AbstractUIController
	{
		/// <summary>
		/// Single instance, set in Awake; a later duplicate destroys its own component.
		/// </summary>
		public static LootUIController I;

		[SerializeField] private ItemContainer _itemContainer;
		[SerializeField] private TextMeshProUGUI _name;
        [SerializeField] private Button _takeAllBtn;

        private LootObject _lootObject;

        public ItemContainer ItemContainer
        {
            get { return _itemContainer; }
        }

        private void Awake()
		{
			if (I != null && I != this)
			{
				Destroy(this);
			}
			else
			{
				I = this;
			}
		}

		private void Start()
		{
			ItemContainer.Slot_PointerUp += InventoryUIController.I.InventorySlotPointerUp;
			ItemContainer.Slot_Refreshed.AddListener(InventoryUIController.I.InventorySlotRefresh);
            ItemContainer.Slot_Refreshed.AddListener(UpdateView);
            _takeAllBtn.onClick.AddListener(OnTakeAllAction);

		}

		/// <summary>
		/// The object is rebound only while closed, so calling Open again while shown just forwards
		/// to base.Open and keeps the current loot object.
		/// </summary>
		public void Open(LootObject lootObject)
		{
			if (!m_Opened)
			{
		        _name.text = lootObject.Name().GetName();
                OpenLootContainer(lootObject);
		        UpdateButtonsView();
			}
		    base.Open();
		}

		public override void Close()
		{
			if (m_Opened)
			{
				// _lootObject is set by the Open that opened the window, so it is bound here.
				_lootObject.CheckLoot();
			}

			base.Close();
		}

	    private void UpdateView(Slot slot)
	    {
	        UpdateButtonsView();
	    }

	    private void OnTakeAllAction()
	    {
	        // Walks every holder and skips the empty ones.
	        foreach (var itemHolder in ItemContainer.ItemHolders)
	        {
	            if (itemHolder.CurrentItem == null)
	                continue;

	            var invItem = itemHolder.CurrentItem;
	            int movedIn;
				// movedIn is how many the inventory accepted, and only that many are removed from
				// the loot collection. For example, with a stack of 10 and room for 6, 6 move and
				// 4 stay in the loot.
				InventoryUIController.I.AddItem(invItem.Name, invItem.CurrentInStack, out movedIn);
	            int removedAmount;
                InventoryController.Instance.RemoveItemFromCollection(invItem.Name, movedIn, ItemContainer.Name, out removedAmount);

	        }
	    }

	    private void OpenLootContainer(LootObject lootObject)
		{
			_lootObject = lootObject;
			_itemContainer.Setup(_lootObject.ItemHolders);
		}

	    private void UpdateButtonsView()
	    {
	        // Enabled only while at least one holder has an item; with no holders Any is false and
	        // the button is disabled.
	        _takeAllBtn.interactable = _lootObject.ItemHolders.Any(x => x.CurrentItem != null);
	    }

	}
}
