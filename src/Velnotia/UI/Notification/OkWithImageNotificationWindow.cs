/*
 * Cancelable window that also shows an image and a count. After the inherited Init, it points
 * _okText at its own serialized label.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Velnotia.UI.Notification
{
    public class OkWithImageNotificationWindow : OkCancelNotificationWindow
    {
        [SerializeField] private TextMeshProUGUI _countText;
        [SerializeField] private TextMeshProUGUI _okTextProperty;
        [SerializeField] private Image _image;

        public void Init(string title, string description, Sprite sprite, int count, Action onOkAction = null,
            Action onCancelAction = null, string okBtnText = null, string cancelBtnText = null)
        {
            // Calls the inherited six-argument Init from OkCancelNotificationWindow.
            Init(title, description, onOkAction, onCancelAction, okBtnText, cancelBtnText);

            // From here on, _okText refers to the separate serialized label, so later writes
            // through _okText go to that label.
            _okText = _okTextProperty;

            // With no OK text the label is hidden rather than localized; with text it is shown and
            // set.
            if (string.IsNullOrEmpty(okBtnText))
            {
                _okText.enabled = false;
            }
            else
            {
                _okText.enabled = true;
                _okText.text = okBtnText;
            }

            _image.sprite = sprite;

            // The count is shown as a plain integer; for example, 3 becomes "3".
            _countText.text = count.ToString();
        }
    }
}
