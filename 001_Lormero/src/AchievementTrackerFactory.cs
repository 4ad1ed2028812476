/*
 * Builds the progress tracker for an achievement by switching on its category and handing the
 * tracker the achievement data and the session's management center. The factory is a lazily
 * created singleton, and ActiveAchievementFactory reaches it through Instance.
 */
using System;
using IdleSports.Achievements.Trackers;

/// <summary>
/// Maps each achievement category to its tracker over the current management center.
/// </summary>
public class AchievementTrackerFactory : IAchievementTrackerFactory
{
    #region Singleton

    private static AchievementTrackerFactory _instance;

    /// <summary>
    /// The instance is created on the first read and reused after that.
    /// </summary>
    public static AchievementTrackerFactory Instance => _instance ?? (_instance = new AchievementTrackerFactory());

    #endregion

    public IAchievementTracker Create(AchievementData data)
    {
        // The center is read again on every Create call, so each tracker is bound to whichever
        // center is current when that tracker is built.
        IManagementCenterModel managementCenter = GameSession.Current.ManagementCenterWrapper.Current;

        switch (data.CategoryId)
        {
            case AchievementCategoryId.BuildStadium:
                return new BuildStadiumAchievementTracker(data, managementCenter);
            case AchievementCategoryId.UpgradeStadium:
                return new UpgradeStadiumAchievementTracker(data, managementCenter);
            case AchievementCategoryId.BuildCity:
                return new BuildCityAchievementTracker(data, managementCenter);
            // Any category without a case here throws, so a new category needs a case before its
            // achievements can be created.
            default:
                throw new InvalidOperationException($"Invalid Achievement Category. Category: {data.CategoryId}");
        }
    }
}
