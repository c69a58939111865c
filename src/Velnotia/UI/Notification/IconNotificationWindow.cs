/*
 * OK notification window that also shows a sprite; Init fills the base title, description, action
 * and label, then sets the image.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Velnotia.UI.Notification
{
    public class IconNotificationWindow : OkNotificationWindow
    {
        [SerializeField] private Image _image;

        public void Init(string title, string description, Sprite sprite, Action onOkAction = null, string okBtnText = null)
        {
            base.Init(title, description, onOkAction, okBtnText);

            _image.sprite = sprite;
        }
    }
}
