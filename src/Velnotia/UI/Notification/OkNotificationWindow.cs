/*
 * Base notification window with a title, a description and an OK button. Start caches the
 * Animator, CanvasGroup, RectTransform and the OK label with its Localize component, so Init, Open
 * and Close must run after Start. Init sets the texts and the OK action. Open and Close toggle
 * input on the CanvasGroup and fire the "Open" and "Close" animator triggers, and Close also drops
 * the OK action.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using UnityLogger;

namespace Velnotia.UI.Notification
{
    public class OkNotificationWindow : MonoBehaviour
    {
        /// <summary>
        /// Static, so one logger is shared by every window type.
        /// </summary>
        private static ILog Log = LogManager.GetLogger("SimpleNotificationWindow");

        [SerializeField] private TextMeshProUGUI _titleLabel;
        [SerializeField] private TextMeshProUGUI _descriptionLabel;

        [SerializeField] protected Button _okBtn;

        protected TextMeshProUGUI _okText;
        protected Localize _okLocalize;

        private Animator _animator;
        private CanvasGroup _canvasGroup;
        
        private RectTransform _rectTransform;

        protected Action _onOkAction;

        public TextMeshProUGUI TitleLabel
        {
            get { return _titleLabel; }
        }

        public TextMeshProUGUI DescriptionLabel
        {
            get { return _descriptionLabel; }
        }

        static OkNotificationWindow()
        {
            Log.Color = Color.green;
        }

        protected virtual void Start()
        {
            _animator = GetComponent<Animator>();
            _canvasGroup = GetComponent<CanvasGroup>();
            _rectTransform = GetComponent<RectTransform>();

            _okText = _okBtn.GetComponentInChildren<TextMeshProUGUI>();
            _okLocalize = _okText.GetComponent<Localize>();
        }

        public virtual void Init(string title, string description, Action onOkAction = null, string okText = null)
        {
			_titleLabel.text = title;
            _descriptionLabel.text = description;

		    // Rebuilds the layout immediately so the window fits the new texts right away.
		    LayoutRebuilder.ForceRebuildLayoutImmediate(_rectTransform);


            _onOkAction = onOkAction;

            // Null or empty text keeps the localized default; custom text turns Localize off so it
            // is not replaced.
            if (string.IsNullOrEmpty(okText))
            {
                _okLocalize.enabled = true;
            }
            else
            {
                _okLocalize.enabled = false;
                // Looks up the label under the button again here instead of writing through
                // _okText.
                _okBtn.GetComponentInChildren<TextMeshProUGUI>().text = okText;
            }

            // Removing before adding keeps exactly one listener however often Init is called.
            _okBtn.onClick.RemoveListener(OnOkButtonClicked);
            _okBtn.onClick.AddListener(OnOkButtonClicked);
        }

        public virtual void Open()
        {
            _canvasGroup.interactable = true;
            _canvasGroup.blocksRaycasts = true;

            _animator.SetTrigger("Open");
        }

        public virtual void Close()
        {
            // The action is dropped on close; the next Init sets a new one.
            _onOkAction = null;
            _canvasGroup.interactable = false;
            _canvasGroup.blocksRaycasts = false;

            _animator.SetTrigger("Close");
        }

        private void OnOkButtonClicked()
        {
	        _onOkAction.TryInvoke();
        }
    }
}
