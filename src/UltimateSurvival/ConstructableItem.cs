/*
 * Lets a placed object be built by filling one slot per required item with at least the required
 * amount, and saves or restores that progress. Start creates one item holder per entry in
 * m_requiredItems and refills the holders from saved data, and every holder change works out
 * _isConstructed again. A saved entry whose item list is null marks the object as already built;
 * Start then skips the holders, and a built object can no longer be overlapped.
 */
using System.Collections.Generic;
using Velnotia.Dto;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;
using Velnotia.UI;
using UnityEngine;

namespace UltimateSurvival
{
    /// <summary>
    /// One build requirement set in the inspector: an item name and the amount needed.
    /// </summary>
    [System.Serializable]
    public class ConstructableSlotInfo
    {
        [SerializeField]
        private string m_name;
        public string Name => m_name;
        
        [SerializeField] 
        private int m_amount;
        public int Amount => m_amount;
    }

    public class ConstructableItem : InteractableObject, IInventoryTrigger, IRestorableItem<ConstructableItemDto>
    {
        [SerializeField]
        private Sprite m_sprite;
        public Sprite Sprite => m_sprite;
        [SerializeField]
        private ConstructableSlotInfo[] m_requiredItems;

        public ConstructableSlotInfo[] RequiredItems => m_requiredItems;

        public List<ItemHolder> ItemHolders { get; private set; }
        private ConstructableItemDto _restoreData;
    
        private bool _isConstructed;
        public bool IsConstructed => _isConstructed;
    
        protected override void Start()
        {
            base.Start();
            // GetStorageData saves a null item list once the object is built, so this case skips
            // creating holders and leaves ItemHolders null.
            if (_restoreData != null && _restoreData.Items == null)
            {
                _isConstructed = true;
                return;
            }
            ItemHolders = new List<ItemHolder>();
            for (int i = 0; i < m_requiredItems.Length; i++)
            {
                ItemHolder holder = new ItemHolder();
                // SlotId ties each holder to its index in m_requiredItems, and the saved positions
                // point back to that index.
                holder.SlotId = i;
                holder.Updated.AddListener(On_HolderUpdated);
                ItemHolders.Add(holder);
            }
            if (_restoreData != null)
            {
                for (int i = 0; i < _restoreData.Items.Count; i++)
                {
                    // Positions[i] holds the slot index of Items[i], so each saved item goes back
                    // into the slot it came from.
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.Items[i], ItemHolders[_restoreData.Positions[i]]);
                }
            }
        }

        public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
        {
            WindowsUIConroller.I.OpenConstructable(this);
        }

        private void On_HolderUpdated(ItemHolder itemHolder)
        {
            _isConstructed = true;
            for (int i = 0; i < ItemHolders.Count; i++)
            {
                // Holder i is checked against the amount at the same index; a single empty or
                // short slot marks the object as not built.
                if (!ItemHolders[i].HasItem || ItemHolders[i].CurrentItem.CurrentInStack < m_requiredItems[i].Amount)
                {
                    _isConstructed = false;
                    break;
                }
            }
        }
    
        /// <summary>
        /// Method sets data for future analyze in Start function 
        /// </summary>
        /// <param name="data"></param>
        public void RestoreData(ConstructableItemDto data)
        {
            _restoreData = data;
        }

        /// <summary>
        /// Method gets dto from current item for serialize it in the future
        /// </summary>
        /// <returns></returns>
        public ConstructableItemDto GetStorageData(BuildablePieceDto buildable)
        {
            var items = _isConstructed ? null : new List<SimpleItemDto>();
            var positions = _isConstructed ? null : new List<int>();
            if (!_isConstructed)
            {
                foreach (var itemHolder in ItemHolders)
                {
                    if (itemHolder.HasItem)
                    {
                        items.Add(new SimpleItemDto(itemHolder.CurrentItem));
                        positions.Add(itemHolder.SlotId);
                    }
                }
            }
            return new ConstructableItemDto(buildable.objName, buildable.position, buildable.rotation, items, positions);
        }

        public override bool CanBeOverlapped()
        {
            return base.CanBeOverlapped() && !_isConstructed;
        }
    }
}
