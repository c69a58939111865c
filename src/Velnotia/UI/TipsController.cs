/*
 * Shows a random item tip at start: it picks an id from the item database, then fills in the icon,
 * localized name and description. The database asset is loaded from Resources on first access and
 * kept afterwards.
 */
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Localization;

namespace Velnotia.UI
{
    public class TipsController : MonoBehaviour
    {
        [SerializeField]
        private Image _image;

        [SerializeField]
        private TextMeshProUGUI _name;

        [SerializeField]
        private TextMeshProUGUI _description;

        private ItemDatabase m_ItemDatabase;
        public ItemDatabase ItemDatabase
        {
            get
            {
                if (m_ItemDatabase == null)
                {
                    m_ItemDatabase = Resources.Load<ItemDatabase>("Custom Data/Items/Item Database");
                }

                return m_ItemDatabase;
            }
        }

        void Start()
        {
            ItemData itemData;
            // The integer Random.Range excludes its upper bound, so ids 0 to 29 can be picked.
            ItemDatabase.FindItemById(Random.Range(0, 30), out itemData);

            _image.sprite = itemData.Icon;
            // The description comes from the title-and-description pair, while the name comes from
            // its own lookup.
            var data = LocalizerUtils.GetTitleAndDesc(itemData.Name);
            _name.text = LocalizerUtils.GetName(itemData.Name);
            _description.text = data.Desc;
        }
    }
}
