/*
 * Adds a cancel button to the OK window. Init reuses the base OK setup, then sets the cancel label
 * and cancel action the same way, and Close drops the cancel action along with the OK action.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Velnotia.UI.Notification
{
    public class OkCancelNotificationWindow : OkNotificationWindow
    {
        [SerializeField] private Button _cancelButton;

        protected TextMeshProUGUI _cancelText;
        protected Localize _cancelLocalize;

        private Action _cancelAction;

        /// <summary>
        /// base.Start runs first so the animator and OK label are cached before the cancel parts
        /// are found.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            
            _cancelText = _cancelButton.GetComponentInChildren<TextMeshProUGUI>();
            _cancelLocalize = _cancelText.GetComponent<Localize>();
        }

        public void Init(string title, string description, Action okAction = null, Action cancelAction = null, string okBtnText = null, string cancelBtnText = null)
        {
            base.Init(title, description, okAction, okBtnText);

            // Null or empty text re-enables Localize so the label shows its localized default.
            // Otherwise the given text is used and Localize is switched off so it does not
            // overwrite it.
            if (string.IsNullOrEmpty(cancelBtnText))
            {
                _cancelLocalize.enabled = true;
            }
            else
            {
                _cancelLocalize.enabled = false;
                _cancelText.text = cancelBtnText;
            }

            _cancelAction = cancelAction;

            // Removing before adding keeps exactly one listener across repeated Init calls.
            _cancelButton.onClick.RemoveListener(OnCancelAction);
            _cancelButton.onClick.AddListener(OnCancelAction);
        }

        public override void Close()
        {
            base.Close();

            _cancelAction = null;
        }

        private void OnCancelAction()
        {
	        _cancelAction.TryInvoke();
        }
    }
}
