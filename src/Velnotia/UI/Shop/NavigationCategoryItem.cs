/*
 * Wraps a shop navigation button for one category: a click is forwarded through OnClick with the
 * item itself as argument, and the badge calls are passed straight to the assigned
 * BadgeController.
 */
using Velnotia.Shop;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI.Shop
{
    public class NavigationCategoryItem : MonoBehaviour
    {
        [SerializeField]
        private ShopCategory _category;
        [SerializeField]
        private BadgeController _badgeController;

        private Button _button;
        public System.Action<NavigationCategoryItem> OnClick;

        public ShopCategory ShopCategory => _category;
        public BadgeController BadgeController => _badgeController;
        public Button Button => _button;

        // Use this for initialization
        private void Start()
        {
            // The button is looked up here, so Button returns null until Start has run.
            _button = this.GetComponent<Button>();
            _button.onClick.AddListener(OnBtnClicked);
        }

        private void OnBtnClicked()
        {
            OnClick.TryInvoke(this);
        }

        public void UpdateView(int badgeNumber)
        {
            _badgeController.UpdateValue(badgeNumber);
        }

        public void IncBadge()
        {
            _badgeController.IncValue();
        }

        public void DecBadge()
        {
            _badgeController.DecValue();
        }
    }
}
