// Stand-in for UltimateSurvival (survival framework): LootObject, a loot bag or storage box in the world
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Velnotia.Dto;
using Velnotia.UI;

namespace UltimateSurvival
{
    /// <summary>
    /// Holds items the player can take; interacting opens the loot panel beside the inventory.
    /// </summary>
    public class LootObject : InteractableObject
    {
        [SerializeField] private string m_Name = "Loot";
        [SerializeField] private int m_Capacity = 8;
        [SerializeField] private List<SimpleItemDto> m_Items = new List<SimpleItemDto>();
        [Tooltip("Destroyed once emptied and closed")]
        [SerializeField] private bool m_DestroyWhenEmpty;

        private List<ItemHolder> m_ItemHolders;

        /// <summary>Created on first use and filled with the configured items.</summary>
        public List<ItemHolder> ItemHolders
        {
            get
            {
                if (m_ItemHolders == null)
                {
                    m_ItemHolders = InventoryUtils.CreateListOfHolders(m_Capacity);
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

        /// <summary>Called when the loot panel closes.</summary>
        public void CheckLoot()
        {
            if (m_DestroyWhenEmpty && !ItemHolders.Exists(x => x.HasItem))
                Destroy(gameObject);
        }
    }
}
