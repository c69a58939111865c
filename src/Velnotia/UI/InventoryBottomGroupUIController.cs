using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI
{
    /// <summary>
    /// Action bar for the selected inventory slot. Each button runs the inventory's action on the
    /// selected slot; Use shows only for consumables, Split only for stacks of two or more and
    /// Build only for placeable items.
    /// </summary>
    public class InventoryBottomGroupUIController : MonoBehaviour
    {
        [SerializeField] private Button _useBtn;
        [SerializeField] private Button _splitBtn;
        [SerializeField] private Button _dropBtn;
        [SerializeField] private Button _removeBtn;
        [SerializeField] private Button _buildBtn;

        private Slot _slot;
        private bool _subscribed;

        private void Awake()
        {
            _useBtn.onClick.AddListener(() => InventoryUIController.I.UseSelectedSlot());
            _splitBtn.onClick.AddListener(() => InventoryUIController.I.SplitSelectedSlot());
            _dropBtn.onClick.AddListener(() => InventoryUIController.I.DropSelectedSlot());
            _removeBtn.onClick.AddListener(() => InventoryUIController.I.RemoveSelectedSlot());
            _buildBtn.onClick.AddListener(() => InventoryUIController.I.BuildSelectedSlot());
        }

        public void OnItemSelected(Slot slot)
        {
            _slot = slot;
            if (!_subscribed)
            {
                // The selected stack changes under the bar (use, split), so the buttons follow it.
                InventoryUIController.I.Slot_Refreshed.AddListener(OnSlotRefreshed);
                _subscribed = true;
            }
            UpdateView();
        }

        private void OnSlotRefreshed(Slot slot)
        {
            if (slot == _slot)
                UpdateView();
        }

        private void UpdateView()
        {
            var item = _slot != null ? _slot.CurrentItem : null;
            _useBtn.gameObject.SetActive(item != null && item.HasProperty("Can Consume"));
            _splitBtn.gameObject.SetActive(item != null && item.CurrentInStack > 1);
            _buildBtn.gameObject.SetActive(item != null && item.HasProperty("Is Placeable"));
            _dropBtn.gameObject.SetActive(item != null);
            _removeBtn.gameObject.SetActive(item != null);
        }
    }
}
