/*
 * Keeps the player's inbox of pending rewards: a list of items persisted as JSON in LocalStorage,
 * seeded once from a resources file, and emptied by Take into the inventory or through the pack
 * opener. AddToInbox gives each item a stored, increasing id, saves the whole list and bumps the
 * inbox's new-item counter. Each add or completed take ends with Save, so storage matches the list
 * once the call returns. OnAddedToInbox fires for every item on load and for each later addition,
 * and OnTakeFromInbox fires after each take. The single instance is reached through the static I,
 * which Awake sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Velnotia.Core.AppModel;
using Velnotia.Core.Utils;
using Velnotia.Dto;
using Velnotia.Dto.Pack;
using Velnotia.Storage;
using Velnotia.UI;
using Velnotia.UI.Shop.Pack;
using Newtonsoft.Json;
using UnityEngine;
using UnityLogger;

namespace Velnotia.Shop
{
    public class ShopController : MonoBehaviour
    {
        private static ILog Log;
        private static readonly string IS_INBOX_INITED = "is_inbox_inited";
        private static readonly string INBOX_INVENTORY = "inbox_inventory";
        private static readonly string NEW_ITEMS_IN_CATEGORY = "velnotia_new_items_{0}";
        /// <summary>
        /// Set by the first instance to wake; any later instance removes its own component in
        /// Awake.
        /// </summary>
        public static ShopController I;

        public Action<InboxItemDto> OnAddedToInbox;
        public Action<InboxItemDto> OnTakeFromInbox;

        private readonly List<InboxItemDto> _inboxItems = new List<InboxItemDto>();

        static ShopController()
        {
            Log = LogManager.GetLogger("ShopController");
            Log.Color = Color.cyan;
        }

        public List<InboxItemDto> InboxItems => _inboxItems;

        /// <summary>
        /// Persisted counter for the next inbox item id; reads and writes go straight to
        /// LocalStorage with no cached copy, and a missing key reads 0.
        /// </summary>
        public int InboxNextId
        {
            get => LocalStorage.GetInt("inboxItemOrder");
            set => LocalStorage.SetInt("inboxItemOrder", value);
        }

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }

            I = this;
            // The daily reward's claims arrive in the inbox, as the store's rewards do.
            Assets.Scripts.MVVM.Contexts.DailyRewardContext.OnDailyRewardClaimed = (id, count) => AddToInbox(id, count, string.Empty);
        }

        private IEnumerator Start()
        {
            // Waiting until the end of the first frame lets other components' Awake and Start
            // attach to OnAddedToInbox before Load raises it for each stored item.
            yield return new WaitForEndOfFrame();
            if (LocalStorage.GetBool(IS_INBOX_INITED))
            {
                var items = JsonConvert
                    .DeserializeObject<List<InboxItemDto>>(LocalStorage
                        .GetString(INBOX_INVENTORY));
                Load(items);
            }
            else
            {
                // First run: the list comes from the InitialInbox resource and is written out
                // before the flag is set, so a run cut short before the flag reseeds next time.
                var items = FileUtils
                    .DeserializeFromResourcesFile<List<InboxItemDto>>("InitialInbox");
                Load(items, true);
                Save();
                LocalStorage.SetBool(IS_INBOX_INITED, true);
            }
        }

        public void AddToInbox(SimpleItemDto simpleItemDto)
        {
            if (simpleItemDto != null)
            {
                AddToInbox(simpleItemDto.ItemName, simpleItemDto.ItemCount, string.Empty);
            }
        }

        public void AddToInbox(string itemName, int count, string gameSku)
        {
            // Post-increment hands the stored value to the item and writes back one more; with 5
            // stored, the item gets id 5 and 6 is stored.
            var item = new InboxItemDto(InboxNextId++, itemName, count, gameSku);
            _inboxItems.Add(item);
            Save();
            IncNewItemsAmount(ShopCategory.Inbox);
            OnAddedToInbox.TryInvoke(item);
        }

        /// <summary>
        /// Items are matched by Id rather than by reference, so a copy can be passed in. Packs go
        /// to the pack opener and return true at once, and the inbox changes later in
        /// HandleOpenPackSuccess. Other items go to the inventory, and the result says whether at
        /// least one unit was accepted.
        /// </summary>
        public bool Take(InboxItemDto dto)
        {
            var index = _inboxItems.FindIndex(x => x.Id == dto.Id);
            if (index == -1)
            {
                return false;
            }

            AnalyticsController.TakeFromInbox();
            var candidate = _inboxItems[index];
            var gameSku = candidate.GameSku;
            if (GameState.PackConfig.IsPack(candidate.ItemName))
            {
                var pack = GameState.PackConfig.GetPack(candidate.ItemName);
                PackOpenerUIController.I.Open(pack, gameSku, candidate.ItemCount,
                    () => HandleOpenPackSuccess(ref candidate, index),
                    HandleOpenPackFailed
                );
                return true;
            }

            InventoryUIController.I.AddItem(candidate.ItemName, candidate.ItemCount, out var successCount);
            // Partial acceptance leaves the rest in the inbox: with 10 held and 4 accepted, 6
            // remain and the result is true; with 0 accepted, all 10 remain, OnTakeFromInbox still
            // fires and the list is saved, but the result is false.
            if (successCount < candidate.ItemCount)
            {
                candidate.ItemCount -= successCount;
            }
            else
            {
                candidate.ItemCount = 0;
                _inboxItems.RemoveAt(index);
            }

            OnTakeFromInbox.TryInvoke(candidate);
            Save();
            return successCount > 0;
        }

        public InboxItemDto GetLastItem()
        {
            // Requires a non-empty inbox; an empty list makes the index -1 and the indexer throws.
            return _inboxItems[_inboxItems.Count - 1];
        }

        /// <summary>
        /// Key is built from the category name, e.g. "velnotia_new_items_Inbox".
        /// </summary>
        public int GetNewItemsAmount(ShopCategory category) =>
            LocalStorage.GetInt(string.Format(NEW_ITEMS_IN_CATEGORY, category));

        public void SetNewItemsAmount(ShopCategory category, int amount) =>
            LocalStorage.SetInt(string.Format(NEW_ITEMS_IN_CATEGORY, category), amount);

        /// <summary>
        /// Reads the stored counter and writes it back one higher, starting from 0 when the key is
        /// missing.
        /// </summary>
        public void IncNewItemsAmount(ShopCategory category)
        {
            LocalStorage.SetInt(
                string.Format(NEW_ITEMS_IN_CATEGORY, category), GetNewItemsAmount(category) + 1);
        }

        /// <summary>
        /// Each successful open uses up one pack: a count of 3 becomes 2. When the last one goes,
        /// the entry at index is removed and listeners of OnTakeFromInbox see a count of 0.
        /// </summary>
        private void HandleOpenPackSuccess(ref InboxItemDto candidate, int index)
        {
            if (candidate.ItemCount > 1)
            {
                candidate.ItemCount -= 1;
            }
            else
            {
                candidate.ItemCount = 0;
                _inboxItems.RemoveAt(index);
            }

            OnTakeFromInbox.TryInvoke(candidate);
            Save();
        }

        private void HandleOpenPackFailed()
        {
        }

        private void Save()
        {
            // The whole list is serialized on every save and replaces the stored string.
            var jsonFromList = JsonConvert.SerializeObject(_inboxItems);
            LocalStorage.SetString(INBOX_INVENTORY, jsonFromList);
        }

        /// <summary>
        /// Empties the list, then adds items and raises OnAddedToInbox for each. A default load
        /// also starts ids after the seeded items and counts them all as new, before the events.
        /// </summary>
        private void Load(List<InboxItemDto> items, bool isDefaultLoad = false)
        {
            _inboxItems.RemoveAll(x => x != null);
            if (items != null)
            {
                _inboxItems.AddRange(items);
                if (isDefaultLoad)
                {
                    // With 4 seeded items, the next added item gets id 4 and the Inbox new-item
                    // count starts at 4.
                    InboxNextId = items.Count;
                    SetNewItemsAmount(ShopCategory.Inbox, items.Count);
                }
                _inboxItems.ForEach(x => OnAddedToInbox.TryInvoke(x));
            }
        }
    }
}
