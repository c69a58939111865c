using UnityEngine;

namespace Velnotia.Core.Utils
{
    /// <summary>
    /// Addresses the game talks to, taken from the config.
    /// </summary>
    public static class NetworkUtils
    {
        /// <summary>
        /// The remote GameState is served by the config's API server; one named without a scheme is reached over https.
        /// </summary>
        public static string GetConfigUrl()
        {
            var server = AppModel.GameState.OutGameConfig.ApiServer;
            return server.Contains("://") ? server : "https://" + server;
        }

        public static string BundleId
        {
            get
            {
                var bundleId = AppModel.GameState.OutGameConfig.BundleId;
                return string.IsNullOrEmpty(bundleId) ? Application.identifier : bundleId;
            }
        }
    }
}
