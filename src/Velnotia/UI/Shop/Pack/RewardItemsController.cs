/*
 * Strip of slots that shows won items in order, reusing the slots round-robin, and hides them all
 * again on Close.
 */
using Velnotia.Dto;
using Velnotia.Localization;
using System.Collections.Generic;
using UltimateSurvival;
using UnityEngine;
using System.Linq;

namespace Velnotia.UI.Shop.Pack
{
    public class RewardItemsController : MonoBehaviour
    {
        private List<PackSlot> _slots;
        private int _counter;
        void Start()
        {
            _slots = GetComponentsInChildren<PackSlot>(true).ToList();
        }

        public void Show(SimpleItemDto itemDto)
        {
            // Null items, from tier rolls that lost, are ignored and take no slot.
            if (itemDto == null) 
            {
                return;
            }
            // Example: with 3 slots, the fourth item goes into slot 0 again and replaces the
            // first.
            var slot = _slots[_counter % _slots.Count];
            slot.Init(itemDto);
            slot.gameObject.SetActive(true);
            ++_counter;
        }

        public void Close()
        {
            _counter = 0;
            foreach (var slot in _slots)
            {
                slot.gameObject.SetActive(false);
            }
        }
    }
}
