/*
 * Mobile button whose look mirrors slot 0 of a named character container: the item icon, the stack
 * count and a fill bar for a float property. Start waits for the end of the frame, looks up the
 * container, subscribes to slot 0's refresh event and draws once. An empty slot shows a default
 * sprite when one is set; otherwise the button hides.
 */
using System.Collections;
using Velnotia.Storage;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Slot = UltimateSurvival.GUISystem.Slot;

namespace Velnotia.UI
{
	public class MobileButtonObserved : MobileButton
	{
		[SerializeField] private Sprite m_defaultSprite;
		[SerializeField] private Image m_image;
		[SerializeField] private TextMeshProUGUI m_amount;
		[SerializeField] private Image m_propertyProgress;
		[SerializeField] private string m_observableContainerName;
		[SerializeField] private string m_floatPropertyName;

		private ItemContainer _container;

		private IEnumerator Start()
		{
			// Waiting until the end of the frame lets other Start methods run first, so the
			// container lookup can find the container.
			yield return new WaitForEndOfFrame();
			_container = CharacterUIController.I.GetContainerByName(m_observableContainerName);
			_container.Slots[0].Refreshed.AddListener(OnSlotItemChanged);
			OnSlotItemChanged(_container.Slots[0]);
		}

		private void OnSlotItemChanged(Slot slot)
		{
			if (slot.HasItem)
			{
				gameObject.SetActive(true);
				// Uses ToolIcon when the item has one, otherwise Icon.
				m_image.sprite = slot.CurrentItem.ItemData.ToolIcon == null
					? slot.CurrentItem.ItemData.Icon
					: slot.CurrentItem.ItemData.ToolIcon;

				if (m_amount != null)
				{
					// The count is shown only for stackable items, meaning a stack size above 1.
					var isAmount = slot.CurrentItem.ItemData.StackSize > 1;
					m_amount.gameObject.SetActive(isAmount);
					if (isAmount)
					{
						m_amount.text = slot.CurrentItem.CurrentInStack.ToString();
					}
				}

				// The bar shows only when a property name is configured and the item has that
				// property; its fill is the property's Ratio.
				var hasPropertyProgress = !string.IsNullOrEmpty(m_floatPropertyName) &&
				                        slot.CurrentItem.HasProperty(m_floatPropertyName);
				m_propertyProgress.gameObject.SetActive(hasPropertyProgress);
				if (hasPropertyProgress)
				{
					m_propertyProgress.fillAmount = slot.CurrentItem.GetPropertyValue(m_floatPropertyName).Float.Ratio;
				}
			}
			else
			{
				if (m_defaultSprite != null)
				{
					// While the equipped item is named "BuildingPlan", an empty slot hides the
					// button even when a default sprite is set.
					if (GameController.LocalPlayer.EquippedItem.Get() != null)
					{
						if (GameController.LocalPlayer.EquippedItem.Get().Name == "BuildingPlan")
						{
							gameObject.SetActive(false);
							return;
						}
					}
					gameObject.SetActive(true);
					m_image.sprite = m_defaultSprite;

					if (m_amount != null)
					{
						m_amount.gameObject.SetActive(false);
					}

					m_propertyProgress.gameObject.SetActive(false);
					return;
				}

				// With no default sprite, an empty slot hides the button.
				gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Redraws from slot 0. This works only after Start has found the container.
		/// </summary>
		public void UpdateButtonView()
		{
			OnSlotItemChanged(_container.Slots[0]);
		}

	}
}
