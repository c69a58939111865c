/*
 * On start, fills a 32-entry array, one entry per Unity layer, from the game controller's camera
 * config and assigns it to this object's Camera. Layers not listed stay 0, which Unity treats as
 * using the far clip plane.
 */
using UnityEngine;
using UltimateSurvival;

namespace Velnotia.Config
{
    public class CameraConfigBehaviour : MonoBehaviour
    {
        private void Start()
        {
            var cam = GetComponent<Camera>();
            var distances = new float[32];
            foreach (var layerCull in GameController.Instance.CameraConfigDataHolder.LayerSettings)
            {
                // If the same layer is listed twice, the later entry wins.
                distances[layerCull.Layer.LayerIndex] = layerCull.Distance;
            }

            cam.layerCullDistances = distances;
        }
    }
}
