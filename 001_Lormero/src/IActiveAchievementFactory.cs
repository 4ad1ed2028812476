/// <summary>
/// Builds an active achievement model from one achievement's data.
/// </summary>
public interface IActiveAchievementFactory
{
    IActiveAchievementModel Create(AchievementData data);
}
