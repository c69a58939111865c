using System.Collections.Generic;

namespace Velnotia.Core.Analytics
{
    /// <summary>
    /// An analytics service; created by name from the config (Velnotia.Analytics.*).
    /// </summary>
    public interface IAnalyticsProvider
    {
        void Init();

        void ClearPreviousProvider();

        void TrackEvent(string eventName);

        void TrackEvent(string eventName, Dictionary<string, object> vals);

        void TrackUserLevel(int level);

        void TrackTutorialEvent(int stepId, string name);

        void TrackRealPurchase(string transactionId, float inAppPrice, string inAppName, string inAppCurrencyISOCode);
    }
}
