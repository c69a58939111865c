/*
 * Enables or disables a chosen set of behaviours so they follow the enabled state of the nearest
 * parent Canvas. It syncs once in Start, then again on each CanvasToggled event for that canvas.
 */
namespace Velnotia.UI
{
    using System.Collections.Generic;
    using UnityEngine;


    public class CanvasDependantBehaviour : MonoBehaviour
    {
        [SerializeField]
        private MonoBehaviour[] _behaviours;

        private Canvas _parentCanvas;
        private System.Action<Canvas, bool> _onCanvasToggled;

        private void Start()
        {
            List<Canvas> comps = new List<Canvas>();

            // Parents that are inactive are skipped, and the nearest Canvas comes first, including
            // one on this object itself; with no Canvas, comps[0] throws.
            GetComponentsInParent(false, comps);

            _parentCanvas = comps[0];

            EnableBehaviours(_parentCanvas.enabled);

            // The handler is removed when this object is destroyed.
            AbstractUIController.CanvasToggled += _onCanvasToggled = (updatedCanvas, state) =>
            {
                if (updatedCanvas == _parentCanvas)
                {
                    EnableBehaviours(state);
                }
            };
        }

        private void OnDestroy()
        {
            AbstractUIController.CanvasToggled -= _onCanvasToggled;
        }

        private void EnableBehaviours(bool state)
        {
            foreach (MonoBehaviour behaviour in _behaviours)
            {
                behaviour.enabled = state;
            }
        }

    }
}
