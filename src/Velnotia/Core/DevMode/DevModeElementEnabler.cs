/*
 * Shows or hides its own game object at Start, depending on whether the chosen dev-mode feature is
 * enabled.
 */
using Velnotia.Core.DevMode;
using UnityEngine;

namespace Velnotia.Core.DevMode
{
    public class DevModeElementEnabler : MonoBehaviour
    {
        [SerializeField] DevModeFeature _feature = default;
        
        
        private void Start()
        {
            gameObject.SetActive(DevModeController.IsFeatureEnabled(_feature));
        }
    }
}
