/*
 * Asset holding per-layer cull distances for CameraConfigBehaviour. It can be created from the
 * Scriptables asset menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Velnotia.Config;

[Serializable]
[CreateAssetMenu(fileName = "CameraConfig", menuName = "Scriptables/Camera config", order = 3)]
public class CameraConfigDataHolder : ScriptableObject
{
    public List<LayerCullDistance> LayerSettings;
}
