/*
 * Button behaviour that toggles on each press instead of springing back: pointer down flips the
 * state, and pointer up does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Velnotia.UI
{
    public class ToggleButtonUIBehavior : ButtonUIBehavior
    {
        private bool _isPressed;

        public override void OnPointerUpDecoration()
        {
        }

        public override void OnPointerDownDecoration()
        {
            SetState(!_isPressed);
        }

        /// <summary>
        /// Applies the state directly: it sets the inherited active or initial scale and shows or
        /// hides every decoration to match. Calling it with the current state just reapplies that
        /// state.
        /// </summary>
        public void SetState(bool state)
        {
            if (state)
            {
                gameObject.transform.localScale = _activeScale;
            }
            else
            {
                gameObject.transform.localScale = _initScale;
            }

            _isPressed = state;

            foreach (var decoration in _decorations)
            {
                decoration.SetActive(state);
            }
        }
    }
}
