// Stand-in for Unity Analytics' (legacy) AnalyticsEvent: custom events are recorded in AnalyticsLog, not sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void Custom(string customEventName, IDictionary<string, object> eventData)
        {
            AnalyticsLog.Record("UnityAnalytics", customEventName, eventData);
        }
    }
}
