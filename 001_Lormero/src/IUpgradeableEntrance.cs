/*
 * Entrance upgrades on two tracks, round time and queue. Each track has its level, maximum level,
 * max flag, upgrade cost, current and next value, an upgrade call and an event.
 */
using System;

public interface IUpgradeableEntrance : IIdentifiableWorkstation, IIncomeGenerator {
    event Action OnRoundTimeUpgrade;
    event Action OnQueueUpgrade;

    int RoundTimeLevel { get; }
    int QueueLevel { get; }
    int MaxRoundTimeLevel { get; }
    int MaxQueueLevel { get; }
    bool IsMaxRoundTimeLevel { get; }
    bool IsMaxQueueLevel { get; }
    Lormero.Number RoundTimeUpgradeCost { get; }
    Lormero.Number QueueUpgradeCost { get; }
    float CurrentRoundTime { get; }
    int CurrentQueueSize { get; }
    float NextRoundTime { get; }
    int NextQueueSize { get; }

    void UpgradeRoundTime();
    void UpgradeQueue();
}
