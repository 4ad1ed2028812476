/*
 * Balance table for one workstation, with fixed values such as max levels, generation time, build
 * cost, minimum prestige, max score and bonus reward. It offers per-level lookups of queue size,
 * capacity, upgrade costs, income, level bonuses and bonus intervals. UpdateData takes new
 * WorkstationBalanceData, CacheBalance is called separately, and OnBalanceUpdated signals changes.
 */
using System;

public interface IWorkstationBalanceModel {
    event Action OnBalanceUpdated;

    WorkstationId Id { get; }
    int MaxLevel { get; }
    float GenerationTime { get; }
    Lormero.Number BuildCost { get; }
    MapId MinimumPrestige { get; }
    int MaxQueueLevel { get; }
    int MaxCapacityLevel { get; }
    int MaxScore { get; }
    int BonusLevelHardCurrencyReward { get; }

    int GetQueueSize(int level);

    Lormero.Number GetQueueUpgradeCost(int level);

    int GetCapacityCount(int level);

    Lormero.Number GetCapacityUpgradeCost(int level);

    Lormero.Number GetUpgradeCost(int level);

    Lormero.Number GetIncome(int level);

    float GetTotalLevelBonus(int level);

    float GetLevelBonus(int level);

    LevelBonusInterval GetLevelBonusInterval(int level);

    void UpdateData(WorkstationBalanceData data);

    void CacheBalance();
}
