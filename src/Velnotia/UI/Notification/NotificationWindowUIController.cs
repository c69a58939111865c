/*
 * Singleton host for modal notification windows that sit under it as children. Each Open call
 * opens this overlay, picks the child whose exact type matches, fills it through that window's
 * Init, opens it and points the background button at a shared handler. A background tap runs an
 * optional callback, which only OpenOkCancel sets, then closes the window and the overlay. The
 * child windows are gathered in Start, so a call made before Start finds no window and opens only
 * the overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Localization;
using I2.Loc;
using TMPro;
using UnityLogger;

namespace Velnotia.UI.Notification
{
    public class NotificationWindowUIController : AbstractUIController
    {
	    /// <summary>
	    /// Static logger; the static constructor sets its color and trace level.
	    /// </summary>
	    private static ILog Log = LogManager.GetLogger("NotificationWindowUIController");

        public static NotificationWindowUIController I;

        [Header("Buttons")]
        [Space(7)]
		[SerializeField] private Button _bgBackBtn;

        private OkNotificationWindow _currentWindow;
        /// <summary>
        /// Filled in Start with every OkNotificationWindow child, inactive ones included.
        /// </summary>
        private List<OkNotificationWindow> _notificationWindows = new List<OkNotificationWindow>();

        /// <summary>
        /// Optional background-tap callback. Open clears it, so it applies only to the window
        /// opened by OpenOkCancel.
        /// </summary>
        private Action m_BgBackAction;

	    static NotificationWindowUIController()
	    {
		    Log.Color = Color.cyan;
		    Log.Level = LogLevel.Trace;
	    }

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }

            I = this;
        }

        private void Start()
        {
            _notificationWindows = GetComponentsInChildren<OkNotificationWindow>(true).ToList();
        }

        public override void Close()
        {
            base.Close();

	        // Detaching the handler here means a background tap after Close does nothing.
	        _bgBackBtn.onClick.RemoveListener(OnBgBackBtnAction);
        }

        /// <summary>
        /// Closes the overlay, then the window that GeneralWindowConfig last recorded as current.
        /// </summary>
        public void CloseCurrentWindow()
        {
            Close();
            _currentWindow.Close();
        }

        public override void Open()
        {
            base.Open();
            // Cleared on every open so that an earlier OpenOkCancel callback cannot fire for a
            // later window.
            m_BgBackAction = null;
        }
        
        /// <param name="onOkAction">if <c>null</c> then nothing happen</param>
        /// <param name="okBtnText">Ok</param>
        public void OpenOk(string title, string description, Action onOkAction = null, string okBtnText = null)
        {
            Open();

            // If no child of exactly this type exists, only the overlay opens.
            var okWindow = this.GetWindow<OkNotificationWindow>();
            if (okWindow != null)
            {
                okWindow.Init(title, description, onOkAction, okBtnText);

                GeneralWindowConfig(okWindow, OnBgBackBtnAction);
            }
        }

        /// <param name="okAction">if <c>null</c> then nothing happen</param>
        /// <param name="cancelAction">if <c>null</c> then nothing happen</param>
        /// <param name="okBtnText">Ok</param>
        /// <param name="cancelBtnText">Cancel</param>
        /// <param name="bgBackAction">action on background tap</param>
        public void OpenOkCancel(string title, string description, Action okAction = null, Action cancelAction = null,
            string okBtnText = null, string cancelBtnText = null, Action bgBackAction = null)
        {
            Open();

            var okCancelWindow = GetWindow<OkCancelNotificationWindow>();
            if (okCancelWindow != null)
            {
                okCancelWindow.Init(title, description, okAction, cancelAction, okBtnText, cancelBtnText);

                // Set after Open, which clears it, so the callback survives for this window.
                m_BgBackAction = bgBackAction;

                GeneralWindowConfig(okCancelWindow, OnBgBackBtnAction);
            }
        }

        /// <param name="onConfirmNewName">if <c>null</c> then nothing happen</param>
        /// <param name="onCancel">if <c>null</c> then nothing happen</param>
        /// <param name="okBtnText">Ok</param>
        /// <param name="cancelBtnText">Cancel</param>
        public void OpenTextInput(string title, string description, string defaultInputValue, int limit,
            Action<string> onConfirmNewName = null,
             Action onCancel = null, string okBtnText = null, string cancelBtnText = null)
        {
            Open();

            var textInputWindow = GetWindow<TextInputNotificationWindow>();
            if (textInputWindow != null)
            {
                textInputWindow.Init(title, description, defaultInputValue, limit, onConfirmNewName, onCancel,okBtnText, cancelBtnText);

                GeneralWindowConfig(textInputWindow, OnBgBackBtnAction);
            }
        }

        /// <param name="onOkAction">if <c>null</c> then nothing happen</param>
        /// <param name="okBtnText">Ok</param>
        public void OpenIcon(string title, string description, Sprite sprite, Action onOkAction = null, string okBtnText = null)
        {
            Open();

            var iconWindow = GetWindow<IconNotificationWindow>();
            if (iconWindow != null)
            {
                iconWindow.Init(title, description, sprite, onOkAction, okBtnText);
                GeneralWindowConfig(iconWindow, OnBgBackBtnAction);
            }
        }

        /// <param name="onOkAction">if <c>null</c> then nothing happen</param>
        /// <param name="onCancel">if <c>null</c> then nothing happen</param>
        /// <param name="okBtnText">Ok</param>
        /// <param name="cancelBtnText">Cancel</param>
        public void OpenOkWithButtonImage(string title, string description, Sprite buttonImage, int count, Action onOkAction = null,
            Action onCancel = null,
            string okBtnText = null, string cancelBtnText = null)
        {
            Open();

            var window = GetWindow<OkWithImageNotificationWindow>();
            if (window != null)
            {
                window.Init(title, description, buttonImage, count, onOkAction, onCancel, okBtnText, cancelBtnText);
                GeneralWindowConfig(window, OnBgBackBtnAction);
            }
        }
        /// <param name="onOkAction">if <c>null</c> then nothing happen</param>
        /// <param name="okText">Ok</param>
        public void OpenRecipes(string title, string description, List<RecipeItem> recipes, Action onOkAction = null, string okText = null)
        {
            Open();
            
            var window = GetWindow<ScrollableNotificationWindow>();
            if (window != null)
            {
                window.Init(title, description, recipes, onOkAction, okText);
                GeneralWindowConfig(window, OnBgBackBtnAction);
            }
        }
            
        private void GeneralWindowConfig(OkNotificationWindow window, UnityEngine.Events.UnityAction action)
        {
            window.Open();
            _currentWindow = window;
            // Removing all listeners first keeps repeated opens from stacking handlers on the
            // background button.
            _bgBackBtn.onClick.RemoveAllListeners();
            _bgBackBtn.onClick.AddListener(action);
        }

        private void OnBgBackBtnAction()
        {
            if (m_BgBackAction != null)
            {
	            m_BgBackAction();
            }
            
            // The callback has already run by this point; closing the window also drops its OK
            // action.
            _currentWindow.Close();
	        Close();

            _bgBackBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Matches the exact runtime type, so asking for OkNotificationWindow never returns a
        /// subclass; the first match wins, and the result is null when none match. Casting through
        /// object allows the cast to an unconstrained T.
        /// </summary>
        private T GetWindow<T>()
        {
            return (T) (object) _notificationWindows.FirstOrDefault(window => window.GetType() == typeof(T));
        }
    }
}
