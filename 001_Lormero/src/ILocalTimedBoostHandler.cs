/*
 * Disposable timed boost handler with events for activation and expiry, plus the total multiplier,
 * the minimum duration left, whether any boost is active and a read-only set of active boosts.
 * Global and local activation take the same id, multiplier and duration arguments and return a
 * bool.
 */
using System;

public interface ILocalTimedBoostHandler : IDisposable {
    event Action<TimedBoostActivation> OnBoostExpired;
    event Action<TimedBoostActivation> OnBoostActivated;

    float TotalMultiplier { get; }
    TimeSpan MinimumDurationLeft { get; }
    bool AnyBoostActive { get; }
    Lormero.Collections.Generic.ReadOnlySet<TimedBoostActivation> ActiveBoosts { get; }

    bool ActivateGlobalBoost(string id, float multiplier, float duration);
    bool ActivateLocalBoost(string id, float multiplier, float duration);
}
