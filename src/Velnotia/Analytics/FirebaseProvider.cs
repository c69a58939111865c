/*
 * Sends analytics to Firebase Analytics and ties data collection to the stored consent flag. Init
 * applies consent once and subscribes to changes, and ClearPreviousProvider removes that
 * subscription so a replaced provider stops reacting. Plain event names are cleaned and trimmed,
 * and events with values become typed Firebase parameters. Levels and tutorial steps are mapped to
 * both custom and standard Firebase events, while real purchases are not sent.
 */
namespace Velnotia.Analytics {
    using Velnotia.Core.Analytics;
    using static Velnotia.Core.AppModel;
    using Velnotia.Core.Dto.Analytics;
    using Firebase.Analytics;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using static Storage.RpgData;

    public class FirebaseProvider : IAnalyticsProvider
    {
        /// <summary>
        /// Plain event names longer than this are cut to their first 35 characters.
        /// </summary>
        private static readonly int MAX_LENGTH = 35;

        public void Init() {
            On_ConsentChanged();
            Consent.AddChangeListener(On_ConsentChanged);
        }

        public void ClearPreviousProvider() {
            Consent.RemoveChangeListener(On_ConsentChanged);
        }

        public void TrackEvent(string eventName)
        {
            // Spaces are removed, and hyphens and parentheses become underscores; for example,
            // 'Boss Kill (Wolf)-2' becomes 'BossKill_Wolf__2'.
            string event_name = eventName.Replace(" ", string.Empty)
                                            .Replace("-", "_")
                                            .Replace(")", "_")
                                            .Replace("(", "_");
            if (event_name.Length > MAX_LENGTH)
            {
				event_name = event_name.Remove(MAX_LENGTH);
            }
            FirebaseAnalytics.LogEvent(event_name);
        }

        /// <summary>
        /// Unlike the single-argument overload, this one passes the name on unchanged.
        /// </summary>
        public void TrackEvent(string eventName, Dictionary<string, object> vals)
        {
            var parameters = new List<Parameter>();
            foreach (var keyValue in vals)
            {
                // Only string, int, float, double and long values become parameters; any other
                // type, and null, is dropped silently.
                if (keyValue.Value is string)
                {
                    parameters.Add(new Parameter(keyValue.Key, (string) keyValue.Value));
                }
                else if (keyValue.Value is int)
                {
                    parameters.Add(new Parameter(keyValue.Key, (int)keyValue.Value));
                }
                else if (keyValue.Value is float || keyValue.Value is double)
                {
					// Float and double both become double parameters through Convert, since a
					// boxed float cannot be unboxed directly as double.
					parameters.Add(new Parameter(keyValue.Key, System.Convert.ToDouble(keyValue.Value)));
                }
                else if (keyValue.Value is long) {
					parameters.Add(new Parameter(keyValue.Key, (long)keyValue.Value));
                }
            }

            FirebaseAnalytics.LogEvent(
                eventName,
                parameters.ToArray()
            );
        }

        public void TrackUserLevel(int level)
        {
            // Each level logs two events: a custom name such as CurrentLevel_5, and the standard
            // level-up event with the level as a parameter.
            FirebaseAnalytics.LogEvent("CurrentLevel_" + level);
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, FirebaseAnalytics.ParameterLevel, level);
        }

        public void TrackTutorialEvent(int stepId, string name)
        {
            // Steps -1 and -2 also log the standard tutorial begin and complete events; every step
            // also logs tutorial_{stepId}_{name}, so step 3 named Axe gives tutorial_3_Axe.
            if (stepId == -1)
            {
                this.TrackEvent(FirebaseAnalytics.EventTutorialBegin);
            }

            if (stepId == -2)
            {
                this.TrackEvent(FirebaseAnalytics.EventTutorialComplete);
            }

            this.TrackEvent(string.Format("tutorial_{0}_{1}", stepId, name));
        }
        
        public void TrackRealPurchase(string transactionId, float inAppPrice, string inAppName, string inAppCurrencyISOCode)
        {
        }

        private void On_ConsentChanged() {
            // When consent is withdrawn, stored analytics data is cleared first and then
            // collection is disabled; granting consent only turns collection back on.
            if (!Consent.Get()) {
				FirebaseAnalytics.ResetAnalyticsData();
            }
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(Consent.Get());
        }
    }
}
