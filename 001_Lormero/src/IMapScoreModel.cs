/*
 * Disposable map score with current and maximum values and a change event.
 */
using System;

public interface IMapScoreModel : IDisposable {
    event Action OnScoreChanged;

    int Score { get; }
    int MaxScore { get; }
}
