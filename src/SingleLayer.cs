using System;
using UnityEngine;

/// <summary>
/// Holds a single layer index and produces its bitmask.
/// </summary>
[Serializable]
public class SingleLayer 
{
    [SerializeField]
    int m_LayerIndex;

    /// <summary>
    /// Convert the LayerMask to an int (actual layer index).
    /// </summary>
    public int LayerIndex
    {
        get { return m_LayerIndex; }
    }

    /// <summary>
    /// Set the mask to a specific layer index.
    /// </summary>
    /// <param name="_layerIndex">The index of the layer you want to set. NOT the bitmask!</param>
    public void Set(int _layerIndex)
    {
        // Only 1 to 31 are taken; 0 and out-of-range values leave the index as it was.
        if (_layerIndex > 0 && _layerIndex < 32)
        {
            m_LayerIndex = _layerIndex;
        }
    }

    /// <summary>
    /// Convert the index to a mask.
    /// </summary>
    public int Mask
    {
        get
        {
            // Example: index 8 gives mask 256.
            return (1 << m_LayerIndex);
        }
    }
}
