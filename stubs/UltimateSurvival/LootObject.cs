// Stand-in for UltimateSurvival (survival framework): LootObject, a loot bag or storage box in the world
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Velnotia.Dto;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;
using Velnotia.UI;

namespace UltimateSurvival
{
    /// <summary>
    /// Holds items the player can take; interacting opens the loot panel beside the inventory.
    /// </summary>
    public class LootObject : InteractableObject, IRestorableItem<StorageBoxDto>
    {
        [SerializeField] private string m_Name = "Loot";
        [SerializeField] private int m_Capacity = 8;
        [SerializeField] private List<SimpleItemDto> m_Items = new List<SimpleItemDto>();
        [Tooltip("Destroyed once emptied and closed")]
        [SerializeField] private bool m_DestroyWhenEmpty;

        private List<ItemHolder> m_ItemHolders;
        private StorageBoxDto m_Restored;

        /// <summary>Created on first use and filled with the configured items.</summary>
        public List<ItemHolder> ItemHolders
        {
            get
            {
                if (m_ItemHolders == null)
                {
                    m_ItemHolders = InventoryUtils.CreateListOfHolders(m_Capacity);
                    if (m_Restored != null)
                    {
                        for (int i = 0; i < m_Restored.storedItems.Count && i < m_Capacity; i++)
                            GameController.Instance.ItemDatabase.TryRestoreSlot(m_Restored.storedItems[i], m_ItemHolders[i]);
                        return m_ItemHolders;
                    }
                    foreach (var item in m_Items)
                    {
                        ItemData data;
                        int added;
                        if (GameController.Instance.ItemDatabase.FindItemByName(item.ItemName, out data))
                            CollectionUtils.AddItem(data, item.ItemCount, m_ItemHolders, out added);
                    }
                }
                return m_ItemHolders;
            }
        }

        /// <summary>An animal's loot: each reward of its config, by its chance.</summary>
        public void Init(Velnotia.Dto.Animal.AnimalDto dto)
        {
            m_Items = dto.Reward.Where(x => Random.value < x.Chance).ToList<SimpleItemDto>();
            m_ItemHolders = null;
        }

        /// <summary>Localization key of the loot's name.</summary>
        public override string Name()
        {
            return m_Name;
        }

        public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
        {
            WindowsUIConroller.I.OpenLootObject(this);
        }

        /// <summary>A saved box gets its saved contents instead of the configured items.</summary>
        public void RestoreData(StorageBoxDto data)
        {
            m_Restored = data;
        }

        public StorageBoxDto GetStorageData(BuildablePieceDto buildable)
        {
            return new StorageBoxDto(buildable.objName, buildable.position, buildable.rotation,
                ItemHolders.ConvertAll(x => x.HasItem ? ItemDto.CreateFromItemHolder(x) : null));
        }

        /// <summary>Called when the loot panel closes.</summary>
        public void CheckLoot()
        {
            if (m_DestroyWhenEmpty && !ItemHolders.Exists(x => x.HasItem))
                Destroy(gameObject);
        }
    }
}
