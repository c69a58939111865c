/*
 * On-screen touch button that drives a virtual key in MobileInputUtils. Pointer down marks the key
 * as held; pointer up releases it and, when IsAddKeyUp is set, also records a key-up. The key code
 * is looked up from the input manager by Name.
 */
using UltimateSurvival;
using UltimateSurvival.InputSystem;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Velnotia.UI
{
    public class MobileButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string Name;
        public bool IsAddKeyUp;
        private bool _pressed;
        private InputManager _inputManager;

        public bool IsPressed
        {
            get { return _pressed; }
        }

        public InputManager InputManager
        {
            get
            {
                // Fetched from GameController on first access and cached after that.
                return _inputManager ?? (_inputManager = GameController.InputManager);
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            MobileInputUtils.AddDown(KeyCode);
            _pressed = true;
            
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            MobileInputUtils.RemoveDown(KeyCode);

            if (IsAddKeyUp)
            {
                MobileInputUtils.AddUp(KeyCode);
            }
            _pressed = false;
        }

        protected KeyCode KeyCode
        {
            get
            {
                // Resolved on every access, so a change to Name takes effect on the next press.
                return InputManager.GetButtonKeyCode(Name);
            }
        }

        private void OnDisable()
        {
            // Releases the key if the button is disabled mid-press, so the key does not stay held;
            // the event data is not read, so null is passed.
            if (_pressed)
            {
                OnPointerUp(null);
            }
        }
    }
}
