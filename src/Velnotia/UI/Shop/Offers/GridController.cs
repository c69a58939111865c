/*
 * Fills a fixed set of grid cells with item icons and counts from a list of SimpleItemDto, looking
 * up each icon by item name in the game's item database. The cell list is collected once from the
 * children, inactive ones included, and then reused. When the list holds more items than there are
 * cells, a separate numbered element shows how many are left over, and the last element is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityLogger;
using Velnotia.Dto;
using UltimateSurvival;

namespace Velnotia.UI.Shop.Offers
{
    public class GridController : MonoBehaviour
    {
        private static ILog Log = LogManager.GetLogger("GridController");

        private List<GridElementController> _grid;
        [SerializeField]
        private GridElementController _numberedElement;
        [SerializeField]
        private GridElementController _lastElement;

        public List<GridElementController> Grid
        {
            get
            {
                if (_grid == null)
                {
                    _grid = GetComponentsInChildren<GridElementController>(true).ToList();
                }
                return _grid;
            }
        }

        public void Init(List<SimpleItemDto> items)
        {
            // Example: 3 items and 5 cells fill cells 0 to 2 and blank cells 3 and 4 with no
            // sprite and an empty count.
            for (var i = 0; i < Grid.Count; i++)
            {
                if (items.Count - 1 >= i)
                {
                    UltimateSurvival.ItemData itemData;
                    MonoSingleton<GameController>.Instance.ItemDatabase.FindItemByName(
                        items[i].ItemName,
                        out itemData
                        );
                    if (itemData == null)
                    {
                        Log.ErrF(">>>>>data null {0}", items[i].ItemName);
                    }
                    // An item missing from the database leaves its cell's picture empty.
                    Grid[i].Init(
                        itemData?.Icon,
                        items[i].ItemCount.ToString());
                }
                else
                {
                    Grid[i].Init(null, string.Empty);
                }
            }
            // Example: 7 items and 5 cells give diff 2, so the numbered element reads "+2"; when
            // diff is 0 or less, both extra elements are left as they are.
            var diff = items.Count - Grid.Count;
            if (diff > 0)
            {
                _numberedElement.Init(null, string.Format("+{0}", diff));
                _lastElement.gameObject.SetActive(false);
                _numberedElement.gameObject.SetActive(true);
            }
        }
    }
}
