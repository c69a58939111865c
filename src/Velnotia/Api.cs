/*
 * Builds the cross-promotion URL from a server base chosen by a dev-mode feature flag, a fixed
 * android platform segment and the app bundle id.
 */
namespace Velnotia {
    using Velnotia.Core.DevMode;
    using Velnotia.Core.Utils;
    using UnityEngine;

    public static class Api {
        private static string ServerUrl1 {
            get 
            {
                // The flag is read on every access, so turning UseDevServer on or off switches
                // servers without a restart.
                var useDev = DevModeController.IsFeatureEnabled(DevModeFeature.UseDevServer);
                return useDev ? DEV_URL_1 : PROD_URL_1;
            }
        }

        private static string DEV_URL_1 {
            get { return "http://203.0.113.10"; }
        }

        private static string PROD_URL_1 {
            get { return "http://promo-server.example"; }
        }

        private static string RuntimePlatform {            
            get { return "android"; }
        }

        /// <summary>
        /// The result has the form {server}/crossPromo/android/{bundleId}.
        /// </summary>
        public static string CrossPromoUrl { get { return string.Format("{0}/crossPromo/{1}/{2}", ServerUrl1, RuntimePlatform, NetworkUtils.BundleId); } }
    }
}
