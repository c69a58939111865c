// Stand-in for UltimateSurvival (survival framework): InventoryController, the inventory logic addressed by container name
using System.Collections.Generic;
using System.Linq;
using UltimateSurvival.GUISystem;
using UnityEngine;

namespace UltimateSurvival
{
    public enum InventoryState { Closed, Open }

    /// <summary>
    /// Adds, removes and checks items in a named container ("Pocket", "Bag", a loot panel ...) and
    /// drops and removes items. State is the framework's own inventory window, which this game
    /// replaced by its InventoryUIController: it stays Closed (the building plan opens from the
    /// inventory screen while that is still open).
    /// </summary>
    public class InventoryController : MonoSingleton<InventoryController>
    {
        public Message<ItemHolder> EquipmentChanged = new Message<ItemHolder>();
        public Value<InventoryState> State = new Value<InventoryState>(InventoryState.Closed);

        public bool IsClosed { get { return State.Get() == InventoryState.Closed; } }

        public ItemDatabase Database { get { return GameController.Instance.ItemDatabase; } }

        /// <summary>Stacks onto the same item first, then into empty holders; added may be less than amount.</summary>
        public void AddItemToCollection(string itemName, int amount, string collection, out int added)
        {
            added = 0;
            ItemData data;
            var holders = GetHolders(collection);
            if (holders == null || !Database.FindItemByName(itemName, out data))
                return;
            int stacked, placed;
            CollectionUtils.AddItem(data, amount, holders.Where(x => x.HasItem).ToList(), out stacked);
            CollectionUtils.AddItem(data, amount - stacked, holders.Where(x => !x.HasItem).ToList(), out placed);
            added = stacked + placed;
        }

        public void RemoveItemFromCollection(string itemName, int amount, string collection, out int removed)
        {
            removed = 0;
            var holders = GetHolders(collection);
            if (holders != null)
                CollectionUtils.RemoveItems(itemName, amount, holders, out removed);
        }

        /// <summary>Places this item: onto a stack of it that takes it whole, else into an empty holder.</summary>
        public bool TryAddItem(SavableItem item, string collection)
        {
            var holders = GetHolders(collection);
            if (holders == null || item == null)
                return false;
            int added;
            var stack = holders.FirstOrDefault(x => x.HasItem && item.ItemData.StackSize > 1 && x.CanAddItem(item.ItemData, item.CurrentInStack));
            if (stack != null)
                return stack.TryAddItem(item.ItemData, item.CurrentInStack, out added);
            var empty = holders.FirstOrDefault(x => !x.HasItem);
            if (empty == null)
                return false;
            empty.SetItem(item);
            return true;
        }

        /// <summary>True when the container has room for the whole amount (stacks and empty holders together).</summary>
        public bool CanAddItem(string itemName, int amount, string collection)
        {
            ItemData data;
            var holders = GetHolders(collection);
            if (holders == null || !Database.FindItemByName(itemName, out data))
                return false;
            var room = holders.Sum(x => !x.HasItem ? data.StackSize
                : x.CurrentItem.Name == itemName ? Mathf.Max(0, data.StackSize - x.CurrentItem.CurrentInStack) : 0);
            return room >= amount;
        }

        /// <summary>Takes this item instance out of whichever container holds it.</summary>
        public bool TryRemoveItem(SavableItem item)
        {
            if (item == null)
                return false;
            foreach (var container in ItemContainer.All)
            {
                var holder = container.ItemHolders.FirstOrDefault(x => x.CurrentItem == item);
                if (holder != null)
                {
                    holder.SetItem(null);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Drops the slot's item out of the inventory (the world has no pick-up objects here).</summary>
        public bool Try_DropItem(SavableItem item, Slot slot)
        {
            if (item == null || slot == null || slot.CurrentItem != item)
                return false;
            slot.ItemHolder.SetItem(null);
            return true;
        }

        private List<ItemHolder> GetHolders(string collection)
        {
            var container = ItemContainer.Find(collection);
            return container != null ? container.ItemHolders : null;
        }
    }
}
