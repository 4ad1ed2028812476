// Stands in for UnityEngine.Social, the engine's front of the platform game service (Google Play
// Games / Game Center). There is no service here: reported achievement progress is kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly Dictionary<string, double> reported = new Dictionary<string, double>();

        /// <summary>
        /// Progress reported so far, by achievement id.
        /// </summary>
        public static IReadOnlyDictionary<string, double> ReportedProgress => reported;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported[achievementID] = progress;
            Debug.Log($"[Social] Achievement {achievementID} progress {progress}");
            callback?.Invoke(true);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("[Social] Achievements: " + string.Join(", ", reported.Keys));
        }
    }
}
