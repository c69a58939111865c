/*
 * Turns a mobile button into a latch: each press flips the virtual key between held and released,
 * and lifting the finger does nothing.
 */
using UnityEngine.EventSystems;

namespace Velnotia.UI
{
    public class MobileToggleButton : MobileButton
    {
        private bool _isPressed;
        
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!_isPressed)
            {
                MobileInputUtils.AddDown(KeyCode);
                _isPressed = true;
            }
            else
            {
                MobileInputUtils.RemoveDown(KeyCode);
                _isPressed = false;
            }
        }

        /// <summary>
        /// Overridden with an empty body, so lifting the finger keeps the toggled state.
        /// </summary>
        public override void OnPointerUp(PointerEventData eventData)
        {
            
           
        }
    }
}
