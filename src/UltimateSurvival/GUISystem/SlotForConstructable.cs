/*
 * A slot that accepts only items whose name matches one required entry. It shows that entry's icon
 * from the item database and a held/required counter. UpdateConstructable supplies the
 * requirement, which AllowsItem, RestrictionMaxAmount and the counter all read, so it must be
 * called before them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UltimateSurvival.GUISystem
{
    public class SlotForConstructable : SlotWithHint
    {
        [SerializeField] private Image      _requiredObjectImage;
        private ConstructableSlotInfo       _requiredItem;

        public override bool AllowsItem(SavableItem item)
        {
            return item.Name == _requiredItem.Name;
        }

        public override void UpdateConstructable(ConstructableSlotInfo constructableInfo)
        {
            _requiredItem = constructableInfo;
            ItemData itemData;
            GameController.Instance.ItemDatabase.FindItemByName(
                _requiredItem.Name, out itemData);
            _requiredObjectImage.sprite = itemData.Icon;
            UpdateCount();
        }

        public override bool IsSlotRestriction()
        {
            return true;
        }

        public override int RestrictionMaxAmount()
        {
            // Gives the remaining room toward the requirement. With Amount 5 and 2 already
            // stacked, 5 - 2 = 3 more may be added; an empty slot allows the full 5.
            return _requiredItem.Amount - (HasItem ? CurrentItem.CurrentInStack : 0);
        }

        public override void Refresh()
        {
            base.Refresh();
            UpdateCount();
        }

        private void UpdateCount()
        {
            // Does nothing until a requirement is set, so a Refresh before UpdateConstructable
            // leaves the counter as it was.
            if (_requiredItem != null)
            {
                m_StackDisplayer.gameObject.SetActive(true);
                m_StackDisplayer.text = string.Format("{0}/{1}", HasItem ? CurrentItem.CurrentInStack : 0,
                    _requiredItem.Amount);
            }
        }
    }
}
