/*
 * Implements the analytics interface by logging only. Each tracking call writes its method name
 * but no event data. Init looks up this provider's entry in the Android analytics config and logs
 * that entry's key, name and value. ClearPreviousProvider has nothing to release.
 */
namespace Velnotia.Analytics {
    using System.Collections.Generic;
    using System.Linq;
    using static Velnotia.Core.AppModel;
    using Velnotia.Core.Analytics;
    using Velnotia.Core.Dto.Analytics;
    using UnityLogger;

    public class DummyAnalyticsProvider : IAnalyticsProvider
    {
        private static ILog Log;

        static DummyAnalyticsProvider()
        {
            Log = LogManager.GetLogger("DummyAnalyticsProvider");
            Log.Level = LogLevel.ALL;
        }

        public void ClearPreviousProvider()
        {
        }

        public void Init()
        {
            Log.Info("Init");
            var analyticsList = GameState.AnalyticsConfig.ProvidersManager.AnalyticsProvidersAndroid;
            // First throws if the config has no entry named DummyAnalyticsProvider, so Init fails
            // for such a config.
            var element = analyticsList.First(x => x.Name == "DummyAnalyticsProvider");
            Log.InfoF("Key: {0}, name: {1}, value: {2}", element.Key,element.Name, element.Value);
        }

        public void TrackEvent(string eventName)
        {
            // Only the method name is logged; the event name is not written.
            Log.Info("TrackEvent");
        }

        public void TrackEvent(string eventName, Dictionary<string, object> vals)
        {
            Log.Info("TrackEvent");
        }

        public void TrackUserLevel(int level)
        {
            Log.Info("TrackUserLevel");
        }

        public void TrackTutorialEvent(int stepId, string name)
        {
            Log.Info("TrackTutorialEvent");
        }

        public void TrackRealPurchase(string transactionId, float inAppPrice, string inAppName, string inAppCurrencyISOCode)
        {
            Log.Info("TrackRealPurchase");
        }
    }
}
