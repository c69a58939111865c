/*
 * Shows the coin balance and keeps it current through a change listener on RpgData.Coins, which is
 * removed in OnDestroy. The button opens the shop on the money category.
 */
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI.Shop;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI
{
    public class MoneyLableController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _coins;
        [SerializeField] private Button _button;

        private void Start()
        {
            _button.onClick.AddListener(OnAddMoney);

            RpgData.Coins.AddChangeListener(OnMoneyChanged);

            // Fills the label once at start, before any change arrives.
            OnMoneyChanged();
        }

        private void OnDestroy()
        {
            RpgData.Coins.RemoveChangeListener(OnMoneyChanged);
        }

        private void OnMoneyChanged()
        {
            _coins.text = RpgData.Coins.Get().ToString();
        }

        private void OnAddMoney()
        {
            ShopUIController.I.Open(ShopCategory.Money);
        }
    }
}
