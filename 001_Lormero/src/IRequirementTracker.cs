/*
 * Disposable tracker for one requirement id, with start and stop calls and a completion event.
 */
using System;

public interface IRequirementTracker : IDisposable {
    event Action OnRequirementCompleted;

    RequirementId Id { get; }
    bool IsComplete { get; }

    void StartTracking();
    void StopTracking();
}
