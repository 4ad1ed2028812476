/// <summary>
/// Builds an achievement tracker from one achievement's data.
/// </summary>
public interface IAchievementTrackerFactory
{
    IAchievementTracker Create(AchievementData data);
}
