/// <summary>
/// Wraps each achievement's data in an ActiveAchievementModel that gets its tracker from the shared
/// AchievementTrackerFactory singleton.
/// </summary>
public class ActiveAchievementFactory : IActiveAchievementFactory
{
    #region Singleton

    private static ActiveAchievementFactory _instance;

    public static IActiveAchievementFactory Instance => _instance ?? (_instance = new ActiveAchievementFactory());

    #endregion

    public IActiveAchievementModel Create(AchievementData data)
    {
        return new ActiveAchievementModel(data, AchievementTrackerFactory.Instance);
    }
}
