/*
 * Keeps the TextMeshProUGUI on this object enabled only while the nearest parent Canvas is
 * enabled, syncing at Start and on each CanvasToggled event for that canvas.
 */
namespace Velnotia.UI
{
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;


    public class CanvasDependantTextMeshPro : MonoBehaviour
    {
        private Canvas _parentCanvas;

        private TextMeshProUGUI _behaviour;
        private System.Action<Canvas, bool> _onCanvasToggled;

        private void Start()
        {
            List<Canvas> comps = new List<Canvas>();

            GetComponentsInParent(false, comps);

            _parentCanvas = comps[0];

            _behaviour = GetComponent<TextMeshProUGUI>();
            // A missing text component throws here, before the handler is registered.
            _behaviour.enabled = _parentCanvas.enabled;

            AbstractUIController.CanvasToggled += _onCanvasToggled = (updatedCanvas, state) =>
            {
                // The null check skips the update when the text component is gone.
                if (updatedCanvas == _parentCanvas && _behaviour != null)
                {
                    _behaviour.enabled = state;
                }
            };
        }

        private void OnDestroy()
        {
            AbstractUIController.CanvasToggled -= _onCanvasToggled;
        }
    }
}
