/*
 * Disposable active achievement with ids and category; tracking starts and stops, and the
 * completion event passes the model itself to listeners.
 */
using System;

public interface IActiveAchievementModel : IDisposable
{
    event Action<IActiveAchievementModel> OnAchievementCompleted;
    int Id { get; }
    AchievementCategoryId CategoryId { get; }
    string PlatformAchievementId { get; }
    public bool IsComplete { get; }
    void StopTracking();
    void StartTracking();
}
