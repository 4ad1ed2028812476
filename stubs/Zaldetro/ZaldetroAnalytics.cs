// Stands in for the Zaldetro SDK's analytics: nothing is sent; every call is logged (e.g. "Event test_event")
// when logging is on.
using UnityEngine;

namespace Zaldetro.Analytics
{
    public static class ZaldetroAnalytics
    {
        private static bool logEnabled;

        public static void SetLogEnabled(bool enabled) => logEnabled = enabled;
        public static void Start() => Record("Start", "");
        public static void Event(string name) => Record("Event", name);
        public static void SetUserGuideByStep(string step) => Record("SetUserGuideByStep", step);
        public static void StartLevel(string level) => Record("StartLevel", level);
        public static void FinishLevel(string level) => Record("FinishLevel", level);
        public static void FailLevel(string level) => Record("FailLevel", level);
        public static void SetUserLevel(int level) => Record("SetUserLevel", level.ToString());
        public static void ShowIapProduct(string product) => Record("ShowIapProduct", product);
        public static void SendIapReward() => Record("SendIapReward", "");

        private static void Record(string call, string value)
        {
            if (logEnabled)
            {
                Debug.Log("ZaldetroAnalytics: " + (value.Length == 0 ? call : call + " " + value));
            }
        }
    }
}
