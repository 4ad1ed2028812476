/*
 * Attraction upgrades on three tracks, income, capacity and queue. Each track has its level,
 * maximum level, max flag, upgrade cost, current and next value, an upgrade call and an event.
 */
using System;

public interface IUpgradeableAttraction : IIdentifiableWorkstation, IIncomeGenerator {
    event Action OnBonusLevelReached;
    event Action OnIncomeUpgrade;
    event Action OnCapacityUpgrade;
    event Action OnQueueUpgrade;

    int IncomeLevel { get; }
    int CapacityLevel { get; }
    int QueueLevel { get; }
    int MaxIncomeLevel { get; }
    int MaxCapacityLevel { get; }
    int MaxQueueLevel { get; }
    bool IsMaxIncomeLevel { get; }
    bool IsMaxCapacityLevel { get; }
    bool IsMaxQueueLevel { get; }
    Lormero.Number IncomeUpgradeCost { get; }
    Lormero.Number CapacityUpgradeCost { get; }
    Lormero.Number QueueUpgradeCost { get; }
    Lormero.Number CurrentIncome { get; }
    int CurrentCapacity { get; }
    int CurrentQueueSize { get; }
    Lormero.Number NextIncome { get; }
    int NextCapacity { get; }
    int NextQueueSize { get; }
    /// <summary>
    /// The bonus level interval and next level bonus go with OnBonusLevelReached, which is separate
    /// from the three upgrade events.
    /// </summary>
    LevelBonusInterval BonusLevelInterval { get; }
    float NextLevelBonus { get; }

    void UpgradeIncome();
    void UpgradeCapacity();
    void UpgradeQueue();
}
