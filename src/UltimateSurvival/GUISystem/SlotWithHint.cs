/*
 * Adds a hint overlay and an empty-slot preview image to the base slot behavior.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UltimateSurvival.GUISystem
{
    public class SlotWithHint : Slot
    {
        [SerializeField] private Image              _hintOverlay;
        [SerializeField] private Image              _preview;

        public override void Hint(bool state)
        {
            base.Hint(state);
            _hintOverlay.gameObject.SetActive(state);
        }

        public override void Refresh()
        {
            base.Refresh();
            // The preview is visible only while the slot is empty.
            _preview.gameObject.SetActive(!HasItem);
        }

        public override void UpdateDragTemplateView(Slot slot)
        {
            base.UpdateDragTemplateView(slot);
            SlotWithHint slotWithHint = slot as SlotWithHint;
            if (slotWithHint != null)
            {
                slotWithHint._preview.gameObject.SetActive(false);
            }
        }
    }
}
