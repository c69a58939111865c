/*
 * Button handlers for the player's HUD: each forwards to the window controller for inventory,
 * crafting, shop or buildables, and opening settings also saves the inventory storage.
 */
using UnityEngine;

namespace Velnotia.UI
{
	public class PlayerInputUIController : AbstractUIController
	{
		public static PlayerInputUIController I;
		
		private void Awake()
		{
			if (I != null && I != this)
			{
				Destroy(this);
				return;
			}
			I = this;
		}

		public void OnSettings()
		{		
			SettingsUIController.I.Open();
			InventoryStorage.I.Save();
		}

		public void OnOpenInventory()
		{
			WindowsUIConroller.I.OpenInventory();
		}

		public void OnOpenCrafting()
		{
			WindowsUIConroller.I.OpenCrafting();
		}
        public void OnOpenShop()
        {
            WindowsUIConroller.I.OpenShop();
        }
		public void OnOpenBuildable()
		{
			WindowsUIConroller.I.OpenBuildable();
		}
        
	}
}
