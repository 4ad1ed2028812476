// Stands in for the Unity Analytics package (UnityEngine.Analytics): nothing is sent; each custom event is kept
// in AnalyticsEvent.Sent (name and a copy of its data) and logged.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class AnalyticsEvent
    {
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Sent = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            Sent.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, data));
            Debug.Log($"Analytics: {customEventName} {string.Join(", ", data)}");
            return AnalyticsResult.Ok;
        }
    }
}
