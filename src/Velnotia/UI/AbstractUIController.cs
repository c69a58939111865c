/*
 * Open and Close are guarded by m_Opened, so repeated calls change nothing and CanvasToggled fires
 * once per real change of state. Toggling switches the canvas component and its raycaster rather
 * than the GameObject, and can turn off the world camera while the panel is open.
 */
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI
{
    /// <summary>
    /// Base for panels that show or hide a child canvas and tell listeners through the static
    /// CanvasToggled.
    /// </summary>
    public abstract class AbstractUIController : PlayerBehaviour
    {
        public static System.Action<Canvas, bool> CanvasToggled;

        [SerializeField] bool _disableWorldCamera;

        private Canvas _root;
        private GraphicRaycaster _raycaster;

        protected bool m_Opened;

        protected Canvas Root
        {
            get
            {
                // Looked up once, with inactive children included; the raycaster is cached at the
                // same time and may be absent.
                if (_root == null)
                {
                    _root = GetComponentInChildren<Canvas>(true);
                    _raycaster = _root.GetComponent<GraphicRaycaster>();
                }
                return _root;
            }
        }
        
        public virtual void Open()
        {
            if (!m_Opened)
            {
                m_Opened = true;
                ToggleRoot(true);
            }
        }

        public virtual void Close()
        {
            if (m_Opened)
            {
                m_Opened = false;
                ToggleRoot(false);
            }
        }

        private void ToggleRoot(bool state)
        {
            // Reading Root first makes sure the lazy lookup has filled _raycaster before it is
            // checked.
            Root.enabled = state;
            if (_raycaster != null)
            {
                _raycaster.enabled = state;
            }

            if (_disableWorldCamera)
                GameController.Instance.WorldCamera.enabled = !state;

            CanvasToggled.TryInvoke(Root, state);
        }
    }
}
