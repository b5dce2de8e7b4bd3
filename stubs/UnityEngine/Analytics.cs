// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics): prints each event instead of sending it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized }

    public static class UnityAnalytics
    {
        static bool started;

        internal static void Reset() { started = false; }

        public static AnalyticsResult StartSDK(string appId)
        {
            started = true;
            Console.WriteLine("UnityAnalytics started " + appId);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (!started) return AnalyticsResult.NotInitialized;
            Console.WriteLine("UnityAnalytics " + customEventName + " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
            return AnalyticsResult.Ok;
        }
    }
}
