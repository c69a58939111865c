/*
 * Drives the window of a single-input workstation. Open sets the title from the workstation name,
 * and OpenSpecific binds the input and result containers to the workstation's holders, loads its
 * recipe list and limits the input slot to items carrying the workstation name as a required
 * property. While the drag handlers are subscribed, a pointer-down records the pressed item, and a
 * begin-drag highlights the input slots that accept it. An end-drag restores the input requirement
 * and clears the highlights.
 */
using System;
using System.Collections.Generic;
using Velnotia.Core;
using Velnotia.Localization;
using Velnotia.UI.Notification;
using I2.Loc;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityLogger;

namespace Velnotia.UI
{
	public class OneItemInteractableUIController : SkipableProgressUIController<OneItemInteractable>
	{
		private static readonly ILog Log;

		static OneItemInteractableUIController()
		{
			Log = LogManager.GetLogger("OneItemInteractableUIController");
			Log.Color = Color.yellow;
		}

		public static OneItemInteractableUIController I;

		[SerializeField]
		private TextMeshProUGUI _title;

		private ItemContainer m_InputContainer;
		private ItemContainer m_ResultContainer;
		/// <summary>
		/// Set on pointer-down in any subscribed slot and read by OnBeginDrag; it may be null,
		/// which the hint loop checks before use.
		/// </summary>
		private SavableItem _selectedItem;
		/// <summary>
		/// Recipes for the current workstation, refilled by InitRecipes on each open and handed to
		/// the recipes window by OpenRecipesBtnAction.
		/// </summary>
		private List<RecipeItem> _recipesList;

		protected override void Awake()
		{
			if (I != null && I != this)
			{
				Destroy(this);
				return;
			}
			I = this;
			base.Awake();

			// Both containers are found by child name anywhere under this transform, so the
			// hierarchy needs children named Input and Result that carry an ItemContainer.
			m_InputContainer = transform.FindDeepChild("Input").GetComponent<ItemContainer>();
			m_ResultContainer = transform.FindDeepChild("Result").GetComponent<ItemContainer>();
		}

		public override void Open(OneItemInteractable item)
		{
			// The title is written only while m_Opened is false, and base.Open runs in both cases.
			if (!m_Opened)
			{
				_title.text = LocalizerUtils.GetName(item.WorkstationName);
			}
			base.Open(item);
		}

		public void OpenRecipesBtnAction()
		{
			Log.Info("OpenRecipesBtnAction");
			NotificationWindowUIController.I.OpenRecipes(LocalizerUtils.GetName(m_CurrentItem.WorkstationName), string.Empty, _recipesList, NotificationWindowUIController.I.CloseCurrentWindow);
		}

		/// <summary>
		/// Each call adds the handlers again, so it must be paired with
		/// UnsubscribeForInventorySlots or events will run them twice; the input container itself
		/// is not subscribed.
		/// </summary>
		public void SubscribeForInventorySlots()
		{
			InventoryUIController.I.ItemContainers.ForEach(x =>
			{
				x.Slot_PointerDown += this.OnPointerDown;
				x.Slot_BeginDrag += this.OnBeginDrag;
				x.Slot_EndDrag += this.OnEndDrag;
			});
			m_ResultContainer.Slot_PointerDown += this.OnPointerDown;
			m_ResultContainer.Slot_BeginDrag += this.OnBeginDrag;
			m_ResultContainer.Slot_EndDrag += this.OnEndDrag;
		}

		public void UnsubscribeForInventorySlots()
		{
			InventoryUIController.I.ItemContainers.ForEach(x =>
			{
				x.Slot_PointerDown -= OnPointerDown;
				x.Slot_BeginDrag -= OnBeginDrag;
				x.Slot_EndDrag -= OnEndDrag;
			});
			m_ResultContainer.Slot_PointerDown -= this.OnPointerDown;
			m_ResultContainer.Slot_BeginDrag -= this.OnBeginDrag;
			m_ResultContainer.Slot_EndDrag -= this.OnEndDrag;
		}

		protected override void OpenSpecific()
		{
			m_InputContainer.Setup(m_CurrentItem.InputHolder);
			m_ResultContainer.Setup(m_CurrentItem.OutputHolder);
			InitRecipes(m_CurrentItem.WorkstationName);
			// Replaces whatever required properties slot 0 had with the single workstation name;
			// OnEndDrag writes the same value back after every drag.
			m_InputContainer.Slots[0].RequiredProperties.List.Clear();
			m_InputContainer.Slots[0].RequiredProperties.List.Add(this.m_CurrentItem.WorkstationName);
		}

		protected override int GetSkipPrice()
		{
			return AppModel.GameState.InGameConfig.PriceToSkipCrafting;
		}

		private void InitRecipes(string workstationName)
		{
			Log.Info("recepies: " + workstationName);
			var items = MonoSingleton<GameController>.Instance.ItemDatabase.GetInputElements(workstationName);
			this._recipesList = items;
			foreach (var recipe in items)
			{
				Log.Info(recipe.ToString());
			}
		}

		private void OnPointerDown(UnityEngine.EventSystems.PointerEventData data, Slot slot)
		{
			this._selectedItem = slot.CurrentItem;
		}

		private void OnBeginDrag(UnityEngine.EventSystems.PointerEventData data, Slot slot, ItemContainer collection)
		{
			// Example: if the finished result's recipe needs wood first, dragging stone swaps the
			// input requirement for the placeholder, while dragging wood leaves the workstation
			// requirement in place.
			if (this.m_ResultContainer.Slots[0].HasItem)
			{
				//Do not place to inputSlot anyItem because result item is not taken yet
				string requiredByRecipeItemName = m_ResultContainer.Slots[0].CurrentItem.ItemData.MadableRecipe.RequiredItems[0].Name;
				if (!this._selectedItem.Name.Equals(requiredByRecipeItemName))
				{
					this.m_InputContainer.Slots[0].RequiredProperties.List.Clear();
					this.m_InputContainer.Slots[0].RequiredProperties.List.Add("dummyValueToPreventPuttingInHolder");
				}
			}
			// Each input slot is hinted by AllowsItem under its current requirement, so the hint
			// reflects any placeholder set just above.
			this.m_InputContainer.Slots.ForEach(x =>
			{
				if (this._selectedItem != null)
				{
					x.Hint(x.AllowsItem(this._selectedItem));
				}
			});
		}

		/// <summary>
		/// Runs for every drag end from subscribed slots and restores the workstation requirement
		/// whether or not a placeholder was set.
		/// </summary>
		private void OnEndDrag(UnityEngine.EventSystems.PointerEventData data, Slot slot, ItemContainer collection)
		{
			this.m_InputContainer.Slots[0].RequiredProperties.List.Clear();
			this.m_InputContainer.Slots[0].RequiredProperties.List.Add(this.m_CurrentItem.WorkstationName);
			this.m_InputContainer.Slots.ForEach(y =>
			{
				y.Hint(false);
			});
		}
	}
}
