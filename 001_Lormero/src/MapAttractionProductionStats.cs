/*
 * Derives an attraction's income, capacity, queue size and production rate from its saved levels
 * and balance model, applying the timed income boost and an epic-upgrade bonus. The bonus is
 * cached from IEpicUpgradeModifiers at construction and on each OnRefresh, and each refresh raises
 * OnProductionChanged. Dispose removes that subscription.
 */
using System;
using Lormero;
using UnityEngine;

public class MapAttractionProductionStats : IMapAttractionProductionStats
{
    private readonly MapId mapId;
    private readonly MapAttractionData data;
    private readonly IWorkstationBalanceModel balance;
    private readonly IWorkstationTimedBoostHandler incomeBoost;
    private readonly IEpicUpgradeModifiers epicUpgradeModifiers;

    public event Action OnProductionChanged;

    public WorkstationId Id => data.Id;
    public float EpicUpgradeProductionModifier { get; private set; } = 0;
    public Number CurrentIncome
    {
        get
        {
            // Example: level income 100, boost multiplier 2, modifier 0.5: the base of 200 plus a
            // bonus of 100 gives 300.
            Number baseIncome = balance.GetIncome(data.IncomeLevel) * incomeBoost.TotalMultiplier;
            Number epicUpgradesBonusIncome = baseIncome * EpicUpgradeProductionModifier;
            return baseIncome + epicUpgradesBonusIncome;
        }
    }
    public Number CurrentIncomeNoBoost
    {
        get
        {
            Number baseIncome = balance.GetIncome(data.IncomeLevel);
            Number epicUpgradesBonusIncome = baseIncome * EpicUpgradeProductionModifier;
            return baseIncome + epicUpgradesBonusIncome;
        }
    }
    public int CurrentCapacity => balance.GetCapacityCount(data.CapacityLevel);
    public int CurrentQueueSize => balance.GetQueueSize(data.QueueLevel);
    public float RoundDuration => balance.GenerationTime;
    /// <summary>
    /// IncomeLevel 0 counts as unbuilt, which makes both production rates zero.
    /// </summary>
    public bool IsEntityBuilt => data.IncomeLevel > 0;
    public bool CanGenerate => IsEntityBuilt;

    public Number CurrentProductionPerSecond
    {
        get
        {
            if (!CanGenerate)
                return Number.Zero;
            
            // Only the smaller of queue size and capacity is served per round. Example: income
            // 300, queue 4, capacity 6 and a 10 s round give 300 × 4 / 10 = 120 per second.
            return (CurrentIncome * Mathf.Min(CurrentQueueSize, CurrentCapacity)) / new Number(RoundDuration);
        }
    }
    
    public Number CurrentProductionPerSecondNoBoost
    {
        get
        {
            if (!CanGenerate)
                return Number.Zero;
            
            // Same formula as above, without the timed boost multiplier.
            return (CurrentIncomeNoBoost * Mathf.Min(CurrentQueueSize, CurrentCapacity)) / new Number(RoundDuration);
        }
    }
    
    public MapAttractionProductionStats(MapId mapId, MapAttractionData data, IWorkstationBalanceModel balance,
        IWorkstationTimedBoostHandler incomeBoost, IEpicUpgradeModifiers epicUpgradesModifiers)
    {
        this.mapId = mapId;
        this.data = data;
        this.balance = balance;
        this.incomeBoost = incomeBoost;
        this.epicUpgradeModifiers = epicUpgradesModifiers;

        epicUpgradeModifiers.OnRefresh += UpdateEpicUpgradeProductionBonus;
        // Fills the modifier immediately so the income getters are valid before any refresh.
        UpdateEpicUpgradeProductionBonus();
    }

    private void UpdateEpicUpgradeProductionBonus()
    {
        EpicUpgradeProductionModifier = epicUpgradeModifiers.GetAttractionIncome(mapId, Id);
        RaiseOnProductionChanged();
    }
    
    public void RaiseOnProductionChanged() => OnProductionChanged?.Invoke();
    
    public void Dispose()
    {
        epicUpgradeModifiers.OnRefresh -= UpdateEpicUpgradeProductionBonus;
    }
}
