/*
 * Holds timed multiplier boosts keyed by string id, which can be global, global and permanent, or
 * local to a map. Boosts can be looked up, cleared one at a time or all together, and extended by
 * seconds. Per-map queries give the total multiplier, whether any boost is active and the minimum
 * duration left. Events fire on activation and expiry.
 */
using System;
using System.Collections.Generic;

public interface ITimedBoostProvider {
    event Action<TimedBoostActivation> OnBoostActivated;
    event Action<TimedBoostActivation> OnBoostExpired;

    IReadOnlyList<TimedBoostActivation> ActiveBoosts { get; }

    TimedBoostActivation GetBoost(string id);
    void ClearBoost(string id);
    void ClearAllBoosts();
    bool ActivateGlobalPermanentBoost(string id, float multiplier);

    bool ActivateGlobalBoost(string id, float multiplier, float duration);

    TimeSpan GetMinimumDurationLeft(MapId mapId);

    void IncreaseBoostDuration(string id, double increaseSeconds);

    bool ActivateLocalBoost(string id, float multiplier, float duration, MapId mapId);

    bool IsAnyBoostActive(MapId id);

    float GetTotalMultiplier(MapId id);
}
