/*
 * Shows one required material as an icon, an amount and a frame colour. One overload takes a
 * sprite and count directly; the other looks the item up by name and colours the frame by whether
 * the inventory holds enough.
 */
namespace Velnotia.UI.Building
{
    using TMPro;
    using UltimateSurvival;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityLogger;

    /// <summary>Визаулизация требуемого предмета.</summary>
    public class RequiredBuildingItem : MonoBehaviour
    {
        [SerializeField]
        private Image _image;
        [SerializeField]
        private Image _frame;
        [SerializeField]
        private TextMeshProUGUI _count;


        /// <summary>
        /// Инициализация.
        /// </summary>
        /// <param name="sprite">Спрайт.</param>
        /// <param name="count">Кол-во.</param>
        public void Init(Sprite sprite, int count)
        {
            _image.sprite = sprite;
            _count.text = count.ToString();
        }
        /// <summary>
        /// Инициализация.
        /// </summary>
        public void Init(RequiredItem item)
        {
            ItemData data;
            GameController.Instance.ItemDatabase.FindItemByName(item.Name, out data);
            var count = InventoryUIController.I.GetItemCount(item.Name);
            // Half-transparent green when the inventory count meets the amount, red otherwise; for
            // example, needing 4 while holding 3 gives red.
            _frame.color = count >= item.Amount ? new Color(0f, 1, 0, 0.5f) : new Color(1, 0, 0, 0.5f);
            if (data == null)
            {
                Log.InfoF("Icon null {0}", item.Name);
            }
            // An item missing from the database is logged and gets no sprite, while the amount is
            // still shown.
            _image.sprite = data != null ? data.Icon : null;
            // The text shows the required amount, not how many the player owns.
            _count.text = item.Amount.ToString();
        }

    }
}
