/*
 * One inspector entry pairing a layer with the cull distance CameraConfigBehaviour applies to it.
 */
using System;

namespace Velnotia.Config
{
    [Serializable]
    public class LayerCullDistance
    {
        public SingleLayer Layer;
        public float Distance;
    }
}
