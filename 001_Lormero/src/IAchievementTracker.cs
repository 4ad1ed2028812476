/*
 * Disposable tracker that starts and stops tracking, evaluates progress and signals completion.
 */
using System;

public interface IAchievementTracker : IDisposable
{
    public event Action OnAchievementCompleted; 
    bool IsComplete { get; }
    void StartTracking();
    void StopTracking();
    void EvaluateProgress();
}
