/*
 * Singleton that shows or hides every Button under it, inactive ones included, as a group. The
 * list is filled in Start, so ButtonsOff or ButtonsOn called before Start affects nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI
{
    public class NavigationButtonsUIController : MonoBehaviour
    {
        public static NavigationButtonsUIController I;

        private readonly List<Button> _buttons = new List<Button>();

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
            }
            else
            {
                I = this;
            }
        }

        private void Start()
        {
            // The true argument includes inactive children, so buttons hidden by ButtonsOff remain
            // in the list; this overload fills the given list.
            GetComponentsInChildren(true, _buttons);
        }

        public void ButtonsOff()
        {
            SetButtons(false);
        }


        public void ButtonsOn()
        {
            SetButtons(true);
        }

        private void SetButtons(bool state)
        {
            // Toggles each button's whole GameObject, not its interactable flag.
            foreach (var btn in _buttons)
            {
                btn.gameObject.SetActive(state);
            }
        }
    }
}
