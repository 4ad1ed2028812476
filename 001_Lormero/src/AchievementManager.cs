/// <summary>
/// Builds an AchievementManagerModel from the session's saved achievement progress and the shared
/// settings, factory and reporter instances, then forwards Initialize and Dispose to it.
/// </summary>
public class AchievementManager
{
    public readonly AchievementManagerModel Model;

    public AchievementManager(GameSessionData gameSessionData)
    {
        Model = new AchievementManagerModel(gameSessionData.AchievementData, RemoteAchievementSettings.Instance, ActiveAchievementFactory.Instance, SocialAchievementReporter.Instance);
    }

    public void Initialize()
    {
        Model.Initialize();
    }

    public void Dispose()
    {
        Model.Dispose();
    }
}
