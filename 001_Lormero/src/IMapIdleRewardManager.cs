/*
 * Idle reward contract for a map, covering idle time, two interval checks, an offline time cap and
 * the last active time. It has calls to compute, apply and mark as claimed the reward.
 */
using System;
using UnityEngine;

/// <summary>
/// Callback carrying a ready idle reward together with the idle duration it covers.
/// </summary>
public delegate void IdleRewardReadyHandler(Lormero.Number reward, TimeSpan idleTime);

public delegate void IdleRewardAppliedHandler(bool silent);

public interface IMapIdleRewardManager : IDisposable {
    double IdleTime { get; }
    bool HasIdleIntervalPassed { get; }
    bool HasResumeIntervalPassed { get; }
    float MaxOfflineTime { get; }

    DateTime LastActiveTime { get; set; }

    bool IdleRewardClaimed { get; }

    void ApplyIdleReward(Lormero.Number reward, IdleRewardSource source, bool silent);
    Lormero.Number GetIdleProductionPerSecond(Lormero.Number production);
    Lormero.Number GetIdleReward();
    void SetIdleRewardClaimed(bool claimed);
}
