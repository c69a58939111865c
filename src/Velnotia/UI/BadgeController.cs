/*
 * Shows a positive count on a badge and hides the badge at zero or below. Every update, shown or
 * hidden, is reported to the registered listeners along with the stored value.
 */
namespace Velnotia.UI
{
    using System;
    using TMPro;
    using UnityEngine;

    public class BadgeController : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _number;

        private int _current;
        private Action<int> _changeAction;

        public void AddChangeListener(Action<int> callback)
        {
            _changeAction += callback;
        }
        public void RemoveChangeListener(Action<int> callback)
        {
            _changeAction -= callback;
        }

        public void UpdateValue(int number)
        {
            // Negative input is clamped to 0, so DecValue at 0 leaves the badge hidden at 0 rather
            // than going below it.
            if (number <= 0)
            {
                _current = 0;
                // The text is not rewritten when hiding; the next positive value sets it again
                // before the badge is shown.
                gameObject.SetActive(false);
                _changeAction.TryInvoke(_current);
                return;
            }
            _current = number;
            _number.text = _current.ToString();
            gameObject.SetActive(true);
            _changeAction.TryInvoke(_current);
        }

        public void IncValue()
        {
            // The count is read from the stored value, so IncValue from a hidden badge shows 1.
            this.UpdateValue(_current + 1);
        }
        public void DecValue()
        {
            this.UpdateValue(_current - 1);
        }
    }
}
