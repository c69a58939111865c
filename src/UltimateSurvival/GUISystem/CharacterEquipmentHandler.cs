/*
 * Whenever any slot under this object changes its held item, this broadcasts the change through
 * the inventory controller and plays an equip sound.
 */
using UnityEngine;

namespace UltimateSurvival.GUISystem
{
    public class CharacterEquipmentHandler : MonoBehaviour
    {
        [SerializeField] private AudioSource m_AudioSource;
        [SerializeField] private SoundPlayer m_EquipAudio;
        
        private void Start()
        {
            foreach (var slot in GetComponentsInChildren<Slot>())
            {
                slot.ItemHolder.Updated.AddListener(On_ItemHolder_Updated);
            }
        }

        private void On_ItemHolder_Updated(ItemHolder holder)
        {
            // Every update is broadcast, removals included, but the sound plays only when the slot
            // now holds an item.
            MonoSingleton<InventoryController>.Instance.EquipmentChanged.Send(holder);
            if (holder.HasItem)
            {
                m_EquipAudio.Play(ItemSelectionMethod.RandomlyButExcludeLast, m_AudioSource, 1f);
            }
        }
    }
}
