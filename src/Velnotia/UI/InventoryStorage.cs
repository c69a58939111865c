/*
 * Saves and restores four slot lists (pocket, bag, worn clothes and tools), which Collections
 * gathers under fixed names from the inventory and character UI singletons. Save stores the whole
 * map under one LocalStorage key, and Restore refills the slots by position through the item
 * database. Start restores first and only then subscribes to every holder's Updated event, so
 * later changes are saved at once.
 */
using System.Collections.Generic;
using UltimateSurvival;
using UnityEngine;
using Velnotia.Dto;
using Velnotia.Storage;

namespace Velnotia.UI
{
    /// <summary>
    /// Keeps the inventory (pocket, bag, worn clothes and tools) between launches: it is restored
    /// at start and saved whenever it changes, when the app pauses or quits, and on Save().
    /// </summary>
    public class InventoryStorage : MonoBehaviour
    {
        private const string Key = "velnotia_inventory";

        public static InventoryStorage I;

        /// <summary>
        /// True only while Restore is filling slots; OnHolderUpdated checks it so those fills do
        /// not each call Save.
        /// </summary>
        private bool _restoring;

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        private void Start()
        {
            Restore();
            foreach (var holders in Collections().Values)
                holders.ForEach(x => x.Updated.AddListener(OnHolderUpdated));
        }

        public void Save()
        {
            var saved = new Dictionary<string, List<ItemDto>>();
            foreach (var collection in Collections())
                saved[collection.Key] = collection.Value.ConvertAll(x => x.HasItem ? ItemDto.CreateFromItemHolder(x) : null);
            LocalStorage.SetObject(Key, saved);
        }

        private void Restore()
        {
            if (!LocalStorage.HasKey(Key))
                return;
            var saved = LocalStorage.GetObject<Dictionary<string, List<ItemDto>>>(Key);
            var database = GameController.Instance.ItemDatabase;
            _restoring = true;
            foreach (var collection in Collections())
            {
                List<ItemDto> items;
                if (!saved.TryGetValue(collection.Key, out items))
                    continue;
                // Extra entries on either side are skipped: for example, 10 saved entries and 8
                // holders restore only the first 8. A collection whose name is missing from the
                // saved map is skipped entirely.
                for (int i = 0; i < items.Count && i < collection.Value.Count; i++)
                    database.TryRestoreSlot(items[i], collection.Value[i]);
            }
            _restoring = false;

            // The player holds what the Main Tool slot holds.
            var mainTool = CharacterUIController.I.MainTool.ItemHolders[0].CurrentItem;
            if (mainTool != null)
                CharacterUIController.I.UpdateMainTool(mainTool, false);
        }

        private Dictionary<string, List<ItemHolder>> Collections()
        {
            // These names are the keys in the saved data; renaming one makes Restore skip that
            // collection's earlier entries.
            return new Dictionary<string, List<ItemHolder>>
            {
                { "Pocket", InventoryUIController.I.PocketContainer.ItemHolders },
                { "Bag", InventoryUIController.I.BagContainer.ItemHolders },
                { "Clothes", CharacterUIController.I.ClothHolders },
                { "Tools", CharacterUIController.I.ToolsHolders }
            };
        }

        private void OnHolderUpdated(ItemHolder holder)
        {
            if (!_restoring)
                Save();
        }

        private void OnApplicationPause(bool paused)
        {
            if (paused)
                Save();
        }

        private void OnApplicationQuit()
        {
            Save();
        }
    }
}
