/*
 * Reports whether a dev-mode feature is on by checking the feature list of a settings asset. The
 * asset is loaded once from Resources in the static constructor, and a missing asset is logged
 * there.
 */
using System;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityLogger;

namespace Velnotia.Core.DevMode
{
    public static class DevModeController
    {
        private static ILog Log = LogManager.GetLogger("DevModeController");


        private static DevModeSettings _settings;

        static DevModeController()
        {
            _settings = Resources.Load<DevModeSettings>("Config/DevModeSettings");
            if (_settings == null)
            {
                Log.Err("Settings not found");
            }
        }

        public static bool IsFeatureEnabled(DevModeFeature feature)
        {
            // Outside debug builds every feature reads as disabled, whatever the asset lists.
            if (Debug.isDebugBuild)
                return _settings.EnabledFeatures.Contains(feature);

            return false;
        }
    }
}
