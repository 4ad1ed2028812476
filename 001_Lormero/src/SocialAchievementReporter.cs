using System;
using UnityEngine;

/// <summary>
/// Reports achievements to the platform game service (Google Play Games / Game Center) through
/// Social; a complete achievement is a progress of 100.
/// </summary>
public class SocialAchievementReporter : IAchievementReporter
{
    #region Singleton

    private static SocialAchievementReporter _instance;

    public static IAchievementReporter Instance => _instance ?? (_instance = new SocialAchievementReporter());

    #endregion

    public void ReportAchievementComplete(string platformAchievementId, Action<bool> callback = null)
    {
        ReportAchievementProgress(platformAchievementId, 100.0, callback);
    }

    public void ReportAchievementProgress(string platformAchievementId, double progress, Action<bool> callback = null)
    {
        Social.ReportProgress(platformAchievementId, progress, success => callback?.Invoke(success));
    }
}
