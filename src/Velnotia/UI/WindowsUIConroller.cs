/*
 * Singleton that opens the game's panel combinations: inventory with the character sheet, loot,
 * constructables, single-item and burnable interactables, crafting, the shop and the building
 * plan. Each inventory-based opener clears the inventory's close listeners and registers a new
 * chain, so closing the inventory also unsubscribes and closes the companion panel it was opened
 * with. The building plan opener hides the action buttons, navigation buttons and level progress,
 * and the plan's close listeners restore them. Player death closes the plan and turns the buttons
 * back on.
 */
using UltimateSurvival;
using UltimateSurvival.GUISystem;

using Velnotia;
using UnityEngine;
using Velnotia.UI.Shop;

namespace Velnotia.UI
{
    public class WindowsUIConroller : GUIBehaviour
    {
        private static UnityLogger.ILog Log;

        public static WindowsUIConroller I;

        static WindowsUIConroller()
        {
            Log = UnityLogger.LogManager.GetLogger("WindowsUIConroller");
            Log.Color = Color.white;
        }

        private void Awake()
        {
            if (I != null && I != this)
            {
                // Removes only the duplicate component.
                Destroy(this);
                return;
            }

            I = this;
        }

        private void Start()
        {
            // Player and its Death event must exist by the time Start runs.
            Player.Death.AddListener(OnPlayerDeath);
        }

        public void OpenInventory()
        {
            // Slots are subscribed before the panels open, and the close chain unsubscribes them
            // before the character panel closes.
            CharacterUIController.I.SubscribeForInventorySlots();
            CharacterUIController.I.Open();
            InventoryUIController.I.Open();

            // Clearing first drops listeners left by the previous opener, such as a loot panel's
            // close, so only this chain runs.
            InventoryUIController.I.RemoveAllCloseListeners();
            InventoryUIController.I.AddCloseListener(CharacterUIController.I.UnsubscribeForInventorySlots);
            InventoryUIController.I.AddCloseListener(CharacterUIController.I.Close);
            InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
        }

        public void CloseInventory()
        {
            // Uses the inventory's close button action rather than calling Close directly.
            InventoryUIController.I.CloseBtnAction();
        }

        public void OpenCrafting()
        {
            CraftingUIController.I.Open();
        }

        public void CloseCrafting()
        {
            CraftingUIController.I.Close();
        }

        public void OpenLootObject(LootObject lootObject)
        {
            InventoryUIController.I.Open();
            // Loot, constructable and burnable views are shown beside the inventory without the
            // character sheet.
            CharacterUIController.I.Close();
            LootUIController.I.Open(lootObject);

            InventoryUIController.I.RemoveAllCloseListeners();
            InventoryUIController.I.AddCloseListener(LootUIController.I.Close);
            InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
        }

        public void OpenConstructable(ConstructableItem constructable)
        {
            InventoryUIController.I.Open();
            CharacterUIController.I.Close();
            ConstructableUIController.I.Open(constructable);

            InventoryUIController.I.RemoveAllCloseListeners();
            InventoryUIController.I.AddCloseListener(ConstructableUIController.I.Close);
            InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
        }

        public void OpenOneItemMadable(OneItemInteractable item)
        {
            OneItemInteractableUIController.I.SubscribeForInventorySlots();
            InventoryUIController.I.Open();
            OneItemInteractableUIController.I.Open(item);

            InventoryUIController.I.RemoveAllCloseListeners();
            InventoryUIController.I.AddCloseListener(OneItemInteractableUIController.I.UnsubscribeForInventorySlots);
            InventoryUIController.I.AddCloseListener(OneItemInteractableUIController.I.Close);
            InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
        }

        public void OpenBurnableItem(BurnableItemInteractable item)
        {
            BurnableItemInteractableUIController.I.SubscribeForInventorySlots();
            InventoryUIController.I.Open();
            CharacterUIController.I.Close();
            BurnableItemInteractableUIController.I.Open(item);

            InventoryUIController.I.RemoveAllCloseListeners();
            InventoryUIController.I.AddCloseListener(BurnableItemInteractableUIController.I.UnsubscribeForInventorySlots);
            InventoryUIController.I.AddCloseListener(BurnableItemInteractableUIController.I.Close);
            InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
            InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
        }

        public void OpenShop()
        {
            ShopUIController.I.Open();
        }

        public void OpenBuildable()
        {
            GameActionsUIController.I.ActionButtonsOff();
            NavigationButtonsUIController.I.ButtonsOff();
            LevelProgressUIController.I.Close();

            BuildingPlanUIController.I.RemoveAllCloseListeners();
            BuildingPlanUIController.I.AddCloseListener(GameActionsUIController.I.ActionButtonsOn);
            BuildingPlanUIController.I.AddCloseListener(NavigationButtonsUIController.I.ButtonsOn);
            BuildingPlanUIController.I.AddCloseListener(LevelProgressUIController.I.Open);

            // Requests the building plan through the player's action; the listeners registered
            // just above bring the hidden buttons and level progress back when the plan closes.
            Player.OpenBuildingPlan.Try(true);
        }

        private void OnPlayerDeath()
        {
            // Closes the plan and turns the action and navigation buttons back on directly.
            BuildingPlanUIController.I.Close();
            GameActionsUIController.I.ActionButtonsOn();
            NavigationButtonsUIController.I.ButtonsOn();
        }
    }
}
