/*
 * Gives the minimap's RectTransform, looking it up on first access and caching it for later calls.
 */
using UnityEngine;

/// <summary>
/// Класс, который используется для идентификации(определения границ) миникарты
/// </summary>
[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
    RectTransform _rectTransform;
    /// <summary>
    /// Rect трансформация миникарты
    /// </summary>
    public RectTransform MarkerGroupRect
    {
        get
        {
            // Unity's overloaded bool check also treats a destroyed component as missing, so the
            // lookup runs again after destruction.
            if (!_rectTransform)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }
}
