/*
 * Slot that shows one candidate pack item and keeps it for the opener to read back, with Animator
 * triggers for win, lose and reset. AnimateWin and AnimateLose return the seconds the opener waits
 * before moving to the next slot.
 */
using UnityEngine;
using UltimateSurvival;
using TMPro;
using Velnotia.Dto;

namespace Velnotia.UI.Shop.Pack
{
    public class PackSlot : RequiredItemSlot
    {
        private SimpleItemDto _simpleItemDto;

        private Animator m_Animator;

        public SimpleItemDto SimpleItemDto => _simpleItemDto;

        protected override void Awake()
        {
            base.Awake();
            m_Animator = GetComponent<Animator>();
        }

        public void Init(SimpleItemDto itemDto)
        {
            _simpleItemDto = itemDto;
            UltimateSurvival.ItemData data;
            MonoSingleton<GameController>.Instance.ItemDatabase.FindItemByName(itemDto.ItemName, out data);
            _image.sprite = data.Icon;
            _name = _simpleItemDto.ItemName;
            _text.text = itemDto.ItemCount.ToString();
            // Reset clears any earlier win or lose state each time the slot receives a new item.
            Reset();
        }

        public float AnimateWin()
        {
            m_Animator.SetTrigger("Win");
            return 1;
        }

        public float AnimateLose()
        {
            m_Animator.SetTrigger("Lose");
            return 0.5f;
        }

        public void Reset()
        {
            // Init can run on a slot whose Awake has not run yet, such as an inactive reward strip
            // slot, so the Animator may still be null here.
            if (m_Animator != null)
            {
                m_Animator.SetTrigger("Reset");
            }
        }
    }
}
