using System.Collections.Generic;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityLogger;

namespace UltimateSurvival
{
    //Helps with managing containers data
    public static class CollectionUtils
    {
        private static readonly ILog Log = LogManager.GetLogger("CollectionUtils");

        static CollectionUtils()
        {
            Log.Color = Color.green;
        }

        //Adds a certain item to item holders.
        public static void AddItem(ItemData itemData, int amount, List<ItemHolder> itemHolders, out int added,
            List<ItemProperty.Value> customPropertyValues = null)
        {
            // Stays below amount when the holders run out of room.
            added = 0;
            for (int i = 0; i < itemHolders.Count; i++)
            {
                // Each holder is offered only the remainder, e.g. amount 10: the first takes 6, so
                // the second is offered 4.
                itemHolders[i].TryAddItem(itemData, amount - added, out var holderItemAdded, customPropertyValues);
                added += holderItemAdded;
                // With amount 0, the first holder is still offered 0 before this check stops the
                // loop.
                if (added == amount)
                    break;
            }
        }

        /// <summary>
        /// Add the desired amount of Item to the Item Holders
        /// (automatically stack them in the first slow available for the specific Item Data)
        /// </summary>
        /// <param name="itemData"></param>
        /// <param name="amount"></param>
        /// <param name="itemHolders"></param>
        public static void AddItem(ItemData itemData, int amount, List<ItemHolder> itemHolders, List<ItemProperty.Value> customPropertyValues = null)
        {
            int itemAdded = 0;

            foreach (var itemHolder in itemHolders)
            {
                itemHolder.TryAddItem(itemData, amount, out var holderItemAdded, customPropertyValues );

                itemAdded += holderItemAdded;
                // The remainder shrinks per holder. Whatever no holder takes is not reported by
                // this overload.
                amount -= holderItemAdded;

                if (amount == 0) { return; }
            }
        }

        /// <summary>
        /// Add an Item with the given data to an ItemHolder
        /// </summary>
        /// <param name="itemData">The Item Data (size, max stack, name scriptable etc)</param>
        /// <param name="amount">The amount of items to add</param>
        /// <param name="itemHolder">The ItemHolder to add it to (most of the time a slot)</param>
        /// <param name="customPropertyValues"></param>
        public static void AddItem(ItemData itemData, int amount, ItemHolder itemHolder,
            List<ItemProperty.Value> customPropertyValues = null)
        {
            // The added amount is not returned, so callers cannot see a partial add.
            if (amount == 0) return;
            itemHolder.TryAddItem(itemData, amount, out var addedAmount, customPropertyValues);
        }

        public static void AddItem(ItemData itemData, int amount, List<Slot> slots, out int added,
            List<ItemProperty.Value> customPropertyValues = null)
        {
            added = 0;
            foreach (var slot in slots)
            {
                // Same remainder scheme, applied through each slot's ItemHolder.
                slot.ItemHolder.TryAddItem(itemData, amount, out var holderItemAdded, customPropertyValues);
                added += holderItemAdded;
                amount -= holderItemAdded;
                if (amount == 0)
                    break;
            }
        }

        /// <summary>
        /// True only if a single slot can take the whole amount. An amount that would fit only when
        /// split across slots gives false.
        /// </summary>
        public static bool CanAddItem(ItemData itemData, int amount, List<Slot> slots)
        {
            foreach (var slot in slots)
            {
                if (slot.ItemHolder.CanAddItem(itemData, amount))
                    return true;
            }

            return false;
        }

        public static void RemoveItems(string itemName, int amount, List<ItemHolder> holders, out int removed)
        {
            removed = 0;
            foreach (var holder in holders)
            {
                // HasItem is checked first so CurrentItem is only read on filled holders. Items
                // match by name.
                if (holder.HasItem && holder.CurrentItem.Name == itemName)
                {
                    // Asks for what is still missing, so the loop stops once exactly amount is
                    // removed.
                    holder.RemoveFromStack(amount - removed, out var holderItemRemoved);
                    removed += holderItemRemoved;
                    if (removed == amount)
                        break;
                }
            }
        }

        public static void RemoveItems(string itemName, int amount, List<Slot> slots, out int removed)
        {
            removed = 0;
            // A null list removes nothing and leaves removed at 0.
            if (slots == null)
                return;
            foreach (var slot in slots)
            {
                if (slot.HasItem && slot.CurrentItem.Name == itemName)
                {
                    slot.ItemHolder.RemoveFromStack(amount - removed, out var holderItemRemoved);
                    removed += holderItemRemoved;
                    if (removed == amount)
                        break;
                }
            }
        }
    }
}
