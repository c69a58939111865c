/*
 * Furniture grid listing the craftable buildables that have a matching placeable item in the
 * inventory. It rebuilds itself while visible whenever an inventory slot refreshes with a
 * placeable item, shows a placeholder when nothing qualifies, and can select an entry by name for
 * callers that open the menu on a given piece.
 */
namespace Velnotia.UI.Building
{
    using System.Collections.Generic;
    using System.Linq;
    using UltimateSurvival;
    using UnityEngine;

    /// <summary>Контент мебели.</summary>
    public class FurnitureContentController : AbstractBuildableContentController
    {
        /// <summary>Объект, если нечего показывать.</summary>
        [SerializeField]
        private GameObject _emptyContent;
        /// <summary>Список на грид.</summary>
        protected readonly List<BuildableDatabase.BuildableDto> res = new List<BuildableDatabase.BuildableDto>();

        protected override void Start()
        {
            base.Start();
            // The refresh listener is added once and stays for the object's lifetime; it acts only
            // while this grid is active in the hierarchy.
            InventoryUIController.I.Slot_Refreshed.AddListener(slot =>
            {
                if (gameObject.activeInHierarchy && slot.HasItem && slot.CurrentItem.HasProperty("Is Placeable"))
                {
                    UpdateView(true);
                }
            });
        }

        protected override List<BuildableDatabase.BuildableDto> GetBuildableDtos()
        {
            res.Clear();
            var placeableNames = InventoryUIController.I.GetAllPlaceable();
            var buildableDtos = GameController.Instance.BuildableDatabase.BuildableDtos;
            for (int i = 0; i < buildableDtos.Length; i++)
            {
                // An entry needs both the craftable flag and its name in the inventory's placeable
                // names; either one alone is not enough.
                if (buildableDtos[i].IsCraftable && placeableNames.Contains(buildableDtos[i].Name))
                {
                    res.Add(buildableDtos[i]);
                }
            }
            return res;
        }

        /// <inheritdoc />
        public override void UpdateView(bool resetSelected)
        {
            base.UpdateView(resetSelected);
            // Runs after the base update, so the placeholder reflects the list just fetched; an
            // empty list also leads the base to report a null piece when resetSelected is true.
            _emptyContent.SetActive(_buildableDtos.Count == 0);
        }

        /// <summary>Выбрать элемент из грида.</summary>
        public void SelectItemView(string name)
        {
            // The search also covers hidden pooled views, and the name must match some view,
            // because a null result is passed on to BuildingItemClicked, which reads its ItemDto.
            var button = _buttons.FirstOrDefault(x => x.ItemDto.Name.Equals(name));
            BuildingItemClicked(button);
        }
    }
}
