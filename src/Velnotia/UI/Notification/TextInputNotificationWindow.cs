/*
 * Cancelable window with a text field; OK passes the field's current text to a string callback
 * instead of running a plain action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;

namespace Velnotia.UI.Notification
{
    public class TextInputNotificationWindow : OkCancelNotificationWindow
    {
        [SerializeField] private TMP_InputField _inputField;

        private Action<string> _newValueAction;

        public void Init(string title, string description, string defaultInputValue, int charactersLimit, Action<string> onConfirmNewValue = null,
            Action onCancel = null, string okBtnText = null, string cancelBtnText = null)
        {
            // Passes null as the OK action; the window's own OK handler is added below.
            Init(title, description, null, onCancel, okBtnText, cancelBtnText);

            _newValueAction = onConfirmNewValue;
            _inputField.characterLimit = charactersLimit;
            _inputField.text = defaultInputValue;

            // Adds this class's private OnOkButtonClicked next to the base handler on the same
            // button; removing it first keeps a single copy.
            _okBtn.onClick.RemoveListener(OnOkButtonClicked);
            _okBtn.onClick.AddListener(OnOkButtonClicked);
        }

        private void OnOkButtonClicked()
        {
            // Reads the text at click time, so the callback gets the user's edits, capped by
            // characterLimit.
            var inputValue = _inputField.text;

            _newValueAction.TryInvoke(inputValue);
        }
    }
}
