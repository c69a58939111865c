/*
 * Shows or hides its own GameObject to match the enabled state of the nearest parent Canvas, at
 * Start and on every CanvasToggled event for that canvas.
 */
namespace Velnotia.UI
{
    using System.Collections.Generic;
    using UnityEngine;

    public class CanvasDependantGameObject : MonoBehaviour
	{
		private Canvas _parentCanvas;
		private System.Action<Canvas, bool> _onCanvasToggled;

        private void Start()
        {
            // Outside play mode it returns before finding a canvas or registering a handler, so
            // nothing is hidden in the editor.
            if (!Application.isPlaying) {
                return;
            }
            List<Canvas> comps = new List<Canvas>();

            GetComponentsInParent(false, comps);

            // Takes the nearest active Canvas, this object's own first; with none, this line
            // throws.
            _parentCanvas = comps[0];

            // Once hidden, the object keeps reacting because the handler stays registered on the
            // static event until the object is destroyed.
            gameObject.SetActive(_parentCanvas.enabled);

            AbstractUIController.CanvasToggled += _onCanvasToggled = (updatedCanvas, state) =>
            {
                if (updatedCanvas == _parentCanvas)
                {
                    gameObject.SetActive(state);
                }
            };
        }

        private void OnDestroy()
        {
            AbstractUIController.CanvasToggled -= _onCanvasToggled;
        }
    }
}
