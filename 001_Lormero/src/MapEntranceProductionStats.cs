/*
 * Computes the entrance's income and production rate from the production of the map's attractions,
 * the entrance balance and an epic-upgrade bonus. The attraction figures come from an
 * ICurrencyGenerationInfo that the shorter constructor leaves null, so SetCurrencyGenerationInfo
 * has to run before either income getter is read. The bonus is cached at construction and on each
 * OnRefresh, each refresh raises OnProductionChanged, and Dispose removes the subscription.
 */
using System;
using Lormero;
using UnityEngine;

public class MapEntranceProductionStats : IMapEntranceProductionStats
{
    private readonly MapId mapId;
    private readonly MapEntranceData data;
    private readonly IEntranceBalanceModel balance;
    private readonly IEntranceQueueFactory queueFactory;
    private readonly IGuestRate guestGenerator;
    private readonly IEpicUpgradeModifiers epicUpgradeModifiers;
    private ICurrencyGenerationInfo productionInfo;

    public event Action OnProductionChanged;

    public float EpicUpgradeProductionModifier { get; private set; } = 0;
    public Number CurrentIncome
    {
        get
        {
            // Example: attractions produce 50 per second and balance production is 2, giving a
            // base of 100; with modifier 0.1 the bonus of 10 gives 110.
            Number baseIncome = productionInfo.GetAttractionsProductionPerSecond() * balance.Production;
            Number epicUpgradesBonusIncome = baseIncome * EpicUpgradeProductionModifier;
            return baseIncome + epicUpgradesBonusIncome;
        }
    }
    public Number CurrentIncomeNoBoost
    {
        get
        {
            Number baseIncome = productionInfo.GetAttractionsProductionPerSecondNoBoost() * balance.Production;
            Number epicUpgradesBonusIncome = baseIncome * EpicUpgradeProductionModifier;
            return baseIncome + epicUpgradesBonusIncome;
        }
    }
    /// <summary>
    /// Reads the saved levels directly, without the clamping MapEntranceModel applies to its level
    /// getters.
    /// </summary>
    public int CurrentQueueSize => balance.GetQueueSize(data.QueueLevel);

    public float CurrentRoundTime => balance.GetRoundTime(data.RoundTimeLevel);
    public float RoundDuration => CurrentRoundTime;
    /// <summary>
    /// Unlike attractions, no level gates generation.
    /// </summary>
    public bool CanGenerate => true;

    public Number CurrentProductionPerSecond
    {
        get
        {
            // 1. How many "Attraction Batches" can I fill per second (My Speed)?
            int queueCapacity = queueFactory.QueueSize;
            // The queue level serves as the number of queues, each holding queueFactory.QueueSize
            // guests.
            int maxQueues = data.QueueLevel;
            float batchesPerSec = 1f / RoundDuration;
            // Example: 2 queues of 5 guests with a 10 s round fill 2 × 5 × 0.1 = 1 guest per
            // second; with 30 guests per minute arriving, the minimum below keeps 0.5.
            float myFillRate = maxQueues * queueCapacity * batchesPerSec;
            
            // 2. How many guests are actually walking into the Entrance per second (The Source)?
            float arrivalRate = guestGenerator.GuestRatePerMinute / 60f;
            
            // 3. REALITY CHECK
            // I can only seat as many guests as actually arrive.
            float actualProcessingRate = Mathf.Min(myFillRate, arrivalRate);
            
            // 4. Calculate Currency
            return CurrentIncome * actualProcessingRate * batchesPerSec;
        }
    }
    
    /// <summary>
    /// Same rate calculation as CurrentProductionPerSecond, using the unboosted attraction income.
    /// </summary>
    public Number CurrentProductionPerSecondNoBoost
    {
        get
        {
            // 1. How many "Attraction Batches" can I fill per second (My Speed)?
            int queueCapacity = queueFactory.QueueSize;
            int maxQueues = data.QueueLevel;
            float batchesPerSec = 1f / RoundDuration;
            float myFillRate = maxQueues * queueCapacity * batchesPerSec;
            
            // 2. How many guests are actually walking into the Entrance per second (The Source)?
            float arrivalRate = guestGenerator.GuestRatePerMinute / 60f;
            
            // 3. REALITY CHECK
            // I can only seat as many guests as actually arrive.
            float actualProcessingRate = Mathf.Min(myFillRate, arrivalRate);
            
            // 4. Calculate Currency
            return CurrentIncomeNoBoost * actualProcessingRate * batchesPerSec;
        }
    }
    
    public MapEntranceProductionStats(MapId mapId, MapEntranceData data, IEntranceBalanceModel balance,
        IEntranceQueueFactory queueFactory, IGuestRate guestGenerator,
        IEpicUpgradeModifiers epicUpgradeModifiers)
        : this(mapId, data, balance, null, queueFactory, guestGenerator, epicUpgradeModifiers) { }

    public MapEntranceProductionStats(MapId mapId, MapEntranceData data, IEntranceBalanceModel balance,
        ICurrencyGenerationInfo productionInfo, IEntranceQueueFactory queueFactory,
        IGuestRate guestGenerator, IEpicUpgradeModifiers epicUpgradeModifiers)
    {
        this.mapId = mapId;
        this.data = data;
        this.balance = balance;
        this.queueFactory = queueFactory;
        this.guestGenerator = guestGenerator;
        this.productionInfo = productionInfo;
        this.epicUpgradeModifiers = epicUpgradeModifiers;

        epicUpgradeModifiers.OnRefresh += UpdateEpicUpgradeProductionBonus;
        // Fills the modifier immediately so the income getters see it before the first refresh.
        UpdateEpicUpgradeProductionBonus();
    }
    
    private void UpdateEpicUpgradeProductionBonus()
    {
        // The entrance bonus is looked up per map only, while attractions also pass their own id.
        EpicUpgradeProductionModifier = epicUpgradeModifiers.GetEntranceIncome(mapId);
        RaiseOnProductionChanged();
    }
    
    /// <summary>
    /// Replaces the source without raising OnProductionChanged; callers that need listeners to
    /// update call RaiseOnProductionChanged.
    /// </summary>
    public void SetCurrencyGenerationInfo(ICurrencyGenerationInfo productionInfo) => this.productionInfo = productionInfo;
    public void RaiseOnProductionChanged() => OnProductionChanged?.Invoke();

    public void Dispose()
    {
        epicUpgradeModifiers.OnRefresh -= UpdateEpicUpgradeProductionBonus;
    }
}
