/*
 * Switches all MobileButtons under this object on or off together through the shared instance I;
 * Awake gathers them once, and both public methods go through SetButtons.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Velnotia.UI
{
    /// <summary>
    /// Shows or hides the in-game action buttons (the touch controls under it) together.
    /// </summary>
    public class GameActionsUIController : MonoBehaviour
    {
        public static GameActionsUIController I;

        private readonly List<MobileButton> _buttons = new List<MobileButton>();

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
            // Passing true also gathers buttons that are inactive at Awake. The list is never
            // refilled, so buttons added later are not switched.
            GetComponentsInChildren(true, _buttons);
        }

        public void ActionButtonsOff()
        {
            SetButtons(false);
        }

        public void ActionButtonsOn()
        {
            SetButtons(true);
        }

        private void SetButtons(bool state)
        {
            foreach (var button in _buttons)
                button.gameObject.SetActive(state);
        }
    }
}
