/*
 * Wraps one achievement definition with a tracker that the factory creates at construction.
 * StartTracking and StopTracking attach and detach the tracker's completion event, which is raised
 * again with this model as its argument. Dispose only stops tracking.
 */
using System;

public class ActiveAchievementModel : IActiveAchievementModel, IDisposable
{
    public event Action<IActiveAchievementModel> OnAchievementCompleted;

    public int Id => data.Id;
    public bool IsComplete => tracker.IsComplete;
    public AchievementCategoryId CategoryId => data.CategoryId;
    /// <summary>
    /// This is always the GoogleId; AppleId is not read here.
    /// </summary>
    public string PlatformAchievementId => data.GoogleId;

    private readonly AchievementData data;
    private readonly IAchievementTracker tracker;

    public ActiveAchievementModel(AchievementData data, IAchievementTrackerFactory trackerFactory)
    {
        this.data = data;
        tracker = trackerFactory.Create(data);
    }


    public void StartTracking()
    {
        tracker.OnAchievementCompleted += HandleAchievementCompleted;
        tracker.StartTracking();
    }

    public void StopTracking()
    {
        tracker.OnAchievementCompleted -= HandleAchievementCompleted;
        tracker.StopTracking();
    }

    private void HandleAchievementCompleted()
    {
        OnAchievementCompleted?.Invoke(this);
    }

    public void Dispose()
    {
        StopTracking();
    }
}
