/*
 * Shows what a constructable still needs: Open shows the panel, binds the shared container to the
 * constructable's holders, labels each slot with its required item and sets the panel picture.
 */
using UnityEngine;
using UnityEngine.UI;
using UltimateSurvival;
using UltimateSurvival.GUISystem;

namespace Velnotia.UI
{
    public class ConstructableUIController : AbstractUIController
    {
        public static ConstructableUIController I;

        [SerializeField]
        private ItemContainer _itemContainer;

        [SerializeField]
        private Image _constructableImage;

        private ConstructableItem _constructable;

        public ItemContainer ItemContainer
        {
            get
            {
                return _itemContainer;
            }
        }

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        public void Open(ConstructableItem constructable)
        {
            base.Open();
            OpenConstructable(constructable);
        }

        private void OpenConstructable(ConstructableItem constructable)
        {
            // The current constructable is kept in this field until the next Open call replaces
            // it.
            _constructable = constructable;

            _itemContainer.Setup(_constructable.ItemHolders);
           
            // Slot i is labelled with RequiredItems[i], so the container needs at least as many
            // slots as required items.
            for (int i = 0; i < _constructable.RequiredItems.Length; i++)
            {
                _itemContainer.Slots[i].UpdateConstructable(_constructable.RequiredItems[i]);
            }

            _constructableImage.sprite = constructable.Sprite;
        }
    }
}
