/*
 * Reports achievement completion or numeric progress by platform achievement id, each with an
 * optional bool callback.
 */
using System;

public interface IAchievementReporter
{
    void ReportAchievementComplete(string platformAchievementId, Action<bool> callback = null);
    void ReportAchievementProgress(string platformAchievementId, double progress, Action<bool> callback = null);
}
