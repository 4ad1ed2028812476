/*
 * Disposable runner of timed rounds whose PrepareRound and StartRound calls both return a bool. It
 * has events for a round ready to start, started, ended, and for disposal, plus running, duration,
 * time left, can-start, enabled and modifier state.
 */
using System;

public interface IRoundRunner : IDisposable {
    event Action OnDisposed;
    event Action<IRoundRunner> OnRoundReadyToStart;
    event RoundStartedHandler OnRoundStarted;
    event Action<IRoundRunner> OnRoundEnded;

    bool IsRunning { get; }
    float RoundDuration { get; }
    float DurationLeft { get; }
    bool CanStartRound { get; }
    bool Enabled { get; set; }
    bool IsModifierActive { get; }

    bool PrepareRound(bool waitGuestArrival);
    bool StartRound();
}
