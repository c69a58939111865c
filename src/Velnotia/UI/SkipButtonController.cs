/*
 * Skip button whose label shows a price; its Button is fetched on first access and then cached.
 */
using Velnotia.UI.Shop;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI
{
    [RequireComponent(typeof(Button))]
    public class SkipButtonController : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _amount;

        private Button _button;
        public Button Button => _button ?? (_button = GetComponent<Button>());

        public void Init(int amount)
        {
            _amount.text = amount.ToString();
        }
    }
}
