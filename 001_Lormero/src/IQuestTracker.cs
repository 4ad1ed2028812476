/*
 * Disposable tracker of progress toward a Lormero.Number goal, with start, stop and evaluate
 * calls. It raises progress and completion events and exposes an icon and its background color.
 */
using System;
using UnityEngine;

public interface IQuestTracker : IDisposable {
    event Action OnQuestCompleted;
    event Action OnQuestProgress;

    Lormero.Number CurrentProgress { get; }
    Lormero.Number Goal { get; }
    bool IsComplete { get; }
    Sprite Icon { get; }
    Color IconBackgroundColor { get; }

    void StartTracking();
    void StopTracking();
    void EvaluateProgress();
}
