/*
 * On scene start, adds each listed name-and-count entry to the inventory through the inventory UI
 * controller's shared instance.
 */
using System;
using UnityEngine;

namespace UltimateSurvival.Debugging
{
	public class StartupItems : MonoBehaviour
	{
		[Serializable]
		public class ItemToAdd
		{
			[SerializeField]
			private string m_Name;
			public string Name { get { return m_Name; } }

			[SerializeField]
			[Clamp(1,9999)]
			private int m_Count = 1;
			public int Count { get { return m_Count; } }
		}

		[SerializeField]
		[Reorderable]
		private ReorderableItemToAddList m_InventoryItems;

		private void Start()
		{
			foreach(var itemToAdd in m_InventoryItems)
			{
				// The out result of AddItem is discarded, so an add that fails goes unreported
				// here.
				Velnotia.UI.InventoryUIController.I.AddItem(itemToAdd.Name, itemToAdd.Count, out _);
			}
		}
	}
}
