/*
 * An asset made from the editor's create menu that holds the dev-mode features DevModeController
 * treats as enabled in debug builds.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Velnotia.Core.DevMode
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "DevModeSettings", menuName = "Scriptables/DevModeSettings", order = 10)]
    public class DevModeSettings : ScriptableObject
    {
        public DevModeFeature[] EnabledFeatures;
    }
}
