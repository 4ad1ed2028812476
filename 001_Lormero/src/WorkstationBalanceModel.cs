/*
 * Derives a workstation's per-level upgrade costs and incomes from its balance data and caches
 * them in arrays sized by MaxLevel, alongside queue, capacity and level bonus lookups. UpdateData
 * replaces the data and resets caches and bonus state, so CacheBalance must run afterwards,
 * walking levels upward because each level builds on the one below.
 */
using System;
using System.Linq;
using Lormero;
using UnityEngine;

public class WorkstationBalanceModel : IWorkstationBalanceModel
{
    public event Action OnBalanceUpdated;

    public WorkstationId Id => data.Id;
    public int MaxLevel => data.MaxLevel;
    public float GenerationTime => data.GenerationTime;
    public Number BuildCost => data.BuildCost;
    public MapId MinimumPrestige => data.MinimumPrestige;
    public int MaxScore => data.MaxScore;
    public int MaxQueueLevel { get; private set; }
    public int MaxCapacityLevel { get; private set; }
    public int BonusLevelHardCurrencyReward => 1;

    private WorkstationBalanceData data;
    private Number[] upgradeCosts;
    private Number[] incomeValues;
    private Number costIncrease;

    // Level bonuses
    private int nextLevelBonus;
    /// <summary>
    /// Product of all bonuses reached so far in the upward income walk; nextLevelBonus above holds
    /// the next bonus level not yet reached.
    /// </summary>
    private float currentTotalLevelBonus = 1f;

    public WorkstationBalanceModel(WorkstationBalanceData data)
    {
        UpdateData(data);
    }

    public void UpdateData(WorkstationBalanceData data)
    {
        this.data = data;
        // Fresh arrays leave every cost and income at zero; a zero income later marks a level as
        // not yet computed.
        upgradeCosts = new Number[data.MaxLevel];
        incomeValues = new Number[data.MaxLevel];
        MaxQueueLevel = data.LevelBalances.Count(x => x.QueueSize != 0);
        MaxCapacityLevel = data.LevelBalances.Count(x => x.CapacityCount != 0);
        costIncrease = data.CostIncrease;
        nextLevelBonus = data.LevelBonuses[0].Level;
        currentTotalLevelBonus = 1f;
        upgradeCosts[0] = data.BaseCost;

        OnBalanceUpdated?.Invoke();
    }

    public void CacheBalance()
    {
        for (int i = 1; i <= MaxLevel; i++)
        {
            CacheUpgradeCost(i);
            GetIncome(i);
        }
    }

    public int GetQueueSize(int level)
    {
        // MaxQueueLevel counts rows with nonzero queue size, and the clamp treats them as the
        // leading rows: with 3 such rows, level 7 reads row 2.
        return data.LevelBalances[Mathf.Min(level - 1, MaxQueueLevel - 1)].QueueSize;
    }

    public Number GetQueueUpgradeCost(int level)
    {
        return data.LevelBalances[Mathf.Min(level - 1, MaxQueueLevel - 1)].QueueCost;
    }

    public int GetCapacityCount(int level)
    {
        return data.LevelBalances[Mathf.Min(level - 1, MaxCapacityLevel - 1)].CapacityCount;
    }

    public Number GetCapacityUpgradeCost(int level)
    {
        return data.LevelBalances[Mathf.Min(level - 1, MaxCapacityLevel - 1)].CapacityCost;
    }

    public Number GetUpgradeCost(int level)
    {
        // Reads the cache only; before CacheBalance every level above 1 returns zero.
        var index = Mathf.Min(level - 1, upgradeCosts.Length - 1);
        return upgradeCosts[index];
    }

    private Number CacheUpgradeCost(int level)
    {
        var index = Mathf.Min(level - 1, upgradeCosts.Length - 1);
        if (index == 0) return upgradeCosts[0];

        // Geometric growth: with base cost 100 and CostIncrease 1.5, level 2 costs 150 and level 3
        // costs 225; the previous level must already be cached.
        var result = costIncrease * upgradeCosts[index - 1];
        upgradeCosts[index] = result;
        return result;
    }

    /// <summary>
    /// Income is the previous level's income times this level's bonus, plus IncomeIncrease times
    /// the total bonus, read after the bonus step. With base 10, increase 2 and a ×2 bonus at level
    /// 3: level 2 is 12, level 3 is 12×2 + 2×2 = 28, level 4 is 32. Levels above MaxLevel use
    /// MaxLevel's value.
    /// </summary>
    public Number GetIncome(int level)
    {
        level = Mathf.Min(level, incomeValues.Length);
        int index = level - 1;
        if (index == 0) return incomeValues[index] = data.BaseIncome;
        if (incomeValues[index] != Number.Zero) return incomeValues[index];

        var prevIncome = GetIncome(index);
        var sequentialLevelBonus = GetSequentialLevelBonus(level);
        var currentTotalBonus = currentTotalLevelBonus;
        var multipliedByBonus = prevIncome * sequentialLevelBonus;
        var multipliedBySequentialBonus = new Number(data.IncomeIncrease.DecimalValue * currentTotalBonus, data.IncomeIncrease.PowerValue);
        return incomeValues[index] = multipliedByBonus + multipliedBySequentialBonus;
    }

    public float GetTotalLevelBonus(int level)
    {
        // Product of all bonuses at or below the level: with ×2 at 10 and ×3 at 25, level 30 gives
        // 6 and level 9 gives 1.
        level = Mathf.Min(level, data.LevelBonuses[data.LevelBonuses.Length - 1].Level);
        float result = 1f;
        foreach (var levelBonus in data.LevelBonuses)
        {
            if (levelBonus.Level > level) continue;
            result *= levelBonus.Bonus;
        }

        return result;
    }

    public float GetLevelBonus(int level)
    {
        WorkstationLevelBonusData result = default;
        foreach (var levelBonus in data.LevelBonuses)
        {
            if (levelBonus.Level != level) continue;
            result = levelBonus;
            break;
        }

        return result == default ? 1f : result.Bonus;
    }

    public LevelBonusInterval GetLevelBonusInterval(int level)
    {
        return LevelBonusIntervalCalculator.GetLevelBonusInterval(data.LevelBonuses, level);
    }

    private float GetSequentialLevelBonus(int level)
    {
        // Below the next bonus level the multiplier is 1; on reaching it the total is recomputed
        // and the pointer moves to the following bonus, or to int.MaxValue after the last.
        if (level < nextLevelBonus) return 1f;

        WorkstationLevelBonusData result = default;
        for (var i = 0; i < data.LevelBonuses.Length; i++)
        {
            if (data.LevelBonuses[i].Level != level) continue;
            result = data.LevelBonuses[i];
            currentTotalLevelBonus = GetTotalLevelBonus(level);
            if (data.LevelBonuses.Length > i + 1)
            {
                nextLevelBonus = data.LevelBonuses[i + 1].Level;
            }
            else
            {
                nextLevelBonus = int.MaxValue;
            }

            break;
        }

        return result.Bonus;
    }
}
