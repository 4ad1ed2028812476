// Stands in for the Zaldetro SDK's analytics: nothing is sent; every call is kept in ZaldetroAnalytics.Events
// (e.g. "Event test_event") and logged when logging is on.
using System.Collections.Generic;
using UnityEngine;

namespace Zaldetro.Analytics
{
    public static class ZaldetroAnalytics
    {
        public static readonly List<string> Events = new List<string>();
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
            string entry = value.Length == 0 ? call : call + " " + value;
            Events.Add(entry);
            if (logEnabled)
            {
                Debug.Log("ZaldetroAnalytics: " + entry);
            }
        }
    }
}
