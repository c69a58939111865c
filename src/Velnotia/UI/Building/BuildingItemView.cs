/*
 * Building grid view that adds, beside the name and icon, a display of the first required material
 * of the entry's buildable object.
 */
namespace Velnotia.UI.Building
{
    using UltimateSurvival;
    using UnityEngine;

    /// <summary>Визуализация объекта строительства.</summary>
    public class BuildingItemView : BuildableItemView
    {
        /// <summary>Вью требуемого предмета.</summary>
        [SerializeField]
        private RequiredBuildingItem _requiredItem;

        /// <inheritdoc />
        public override void Init(BuildableDatabase.BuildableDto itemDto)
        {
            base.Init(itemDto);

            // Only element 0 is shown, so every building entry must have at least one required
            // item.
            _requiredItem.Init(itemDto.BuildableObject.RequiredItems[0]);
        }
    }
}
