/*
 * Runs one attraction on a map by pairing the persisted level data with the balance tables,
 * spending soft currency on building and upgrades, and moving guests through queue, rounds and
 * seats to pay income. The constructor wires a guest manager, a round runner and a score manager
 * around the injected queue. A guest reaching the queue destination prepares a round, a ready
 * round consumes up to the current capacity of guests, and the end of a round releases them and
 * prepares the next. Each successful level change updates score, analytics and bonus state, then
 * raises its own event and a production-change notice.
 */
using Lormero;
using Lormero.AdManager;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Lormero.Ads.Utils;

public class MapAttractionModel : IMapAttractionModel
{
    public event Action OnDisposed;
    public event Action OnAttractionBuilt;
    public event Action OnBonusLevelReached;
    public event Action OnIncomeUpgrade;
    public event Action OnCapacityUpgrade;
    public event Action OnQueueUpgrade;
    public event EntityInteractionHandler OnInteraction;
    public event Action OnProductionChange;

    public WorkstationId Id => balance.Id;
    /// <summary>
    /// Compares MapId values directly, so the attraction is locked while the current map is below
    /// its required map.
    /// </summary>
    public bool IsEntityLocked => balance.MinimumPrestige > CurrentMap;
    public bool IsEntityAvailable => !IsEntityLocked;
    public MapId MinimumPrestige => balance.MinimumPrestige;
    public MapId MapId { get; }
    public IGuestInteractable GuestInteractionManager { get; }
    public IRoundRunner RoundRunner { get; }
    public IWorkstationTimedBoostHandler IncomeBoostModifier { get; }

    public Vector3 Position { get; private set; }
    /// <summary>
    /// Stored levels are clamped to the balance maximum when read, so saved level 12 with a max of
    /// 10 reads as 10. The setters write the raw value into data.
    /// </summary>
    public int IncomeLevel { get => Mathf.Min(data.IncomeLevel, MaxIncomeLevel); private set => data.IncomeLevel = value; }
    public int CapacityLevel { get => Mathf.Min(data.CapacityLevel, MaxCapacityLevel); private set => data.CapacityLevel = value; }
    public int QueueLevel { get => Mathf.Min(data.QueueLevel, MaxQueueLevel); private set => data.QueueLevel = value; }
    public int MaxIncomeLevel => balance.MaxLevel;
    public int MaxCapacityLevel => balance.MaxCapacityLevel;
    public int MaxQueueLevel => balance.MaxQueueLevel;
    public Number CurrentIncome => productionStats.CurrentIncome;
    public int CurrentCapacity => productionStats.CurrentCapacity;
    public int CurrentQueueSize => productionStats.CurrentQueueSize;
    public float RoundDuration => productionStats.RoundDuration;
    public bool IsEntityBuilt => productionStats.IsEntityBuilt;
    public bool CanGenerate => productionStats.CanGenerate;
    IProductionStats IIncomeGenerator.Stats => productionStats;
    public Number NextIncome
    {
        get
        {
            // Previews income at the next level, capped at the max, times the timed boost
            // multiplier, and then adds the epic-upgrade share. For example, base 100 with
            // multiplier 2 gives 200, and modifier 0.5 adds 100, for a result of 300.
            var income = balance.GetIncome(Mathf.Min(IncomeLevel + 1, MaxIncomeLevel)) * IncomeBoostModifier.TotalMultiplier;
            return income + (income * productionStats.EpicUpgradeProductionModifier);
        }
    }
    /// <summary>
    /// At max level the capped level+1 equals the current level, so the preview repeats the current
    /// value.
    /// </summary>
    public int NextCapacity => balance.GetCapacityCount(Mathf.Min(CapacityLevel + 1, MaxCapacityLevel));
    public int NextQueueSize => balance.GetQueueSize(Mathf.Min(QueueLevel + 1, MaxQueueLevel));
    public Number BuildCost => balance.BuildCost;
    /// <summary>
    /// Costs are looked up by the current (clamped) level, which gives the price of the step to the
    /// next level.
    /// </summary>
    public Number IncomeUpgradeCost => balance.GetUpgradeCost(IncomeLevel);
    public Number CapacityUpgradeCost => balance.GetCapacityUpgradeCost(CapacityLevel);
    public Number QueueUpgradeCost => balance.GetQueueUpgradeCost(QueueLevel);
    /// <summary>
    /// Goes through guestManager.Queue, so it can only be used after the guest manager is created
    /// in the constructor.
    /// </summary>
    public int QueueCapacity
    {
        get => Queue.Capacity;
        protected set => Queue.Capacity = value;
    }

    /// <summary>
    /// Cached interval for the current income level. UpdateBonusInterval replaces it, and
    /// NextLevelBonus with it, only when the interval changes.
    /// </summary>
    public LevelBonusInterval BonusLevelInterval { get; private set; }
    public float NextLevelBonus { get; private set; }
    public int BonusLevelHardCurrencyReward => balance.BonusLevelHardCurrencyReward;
    public bool IsMaxIncomeLevel => IncomeLevel >= MaxIncomeLevel;
    public bool IsMaxCapacityLevel => CapacityLevel >= MaxCapacityLevel;
    public bool IsMaxQueueLevel => QueueLevel >= MaxQueueLevel;
    public float QueueSpacing => guestManager.Queue.Spacing;
    public IScoreable ScoreManager => scoreManager;
    public Number CurrentProductionPerSecond => productionStats.CurrentProductionPerSecond;

    private readonly MapAttractionData data;
    private readonly IWorkstationBalanceModel balance;
    private readonly ISoftCurrencyWalletModel softCurrencyWallet;
    private readonly HardCurrencyWallet hardCurrencyWallet;
    private readonly GameContextData gameData;
    private readonly IQueueModel<IGuestModel> queue;
    private readonly GrandstandModel grandstand;
    private readonly AttractionGuestManager guestManager;
    private readonly AttractionRoundRunner roundRunner;
    private readonly AttractionScoreManager scoreManager;
    private readonly MapAttractionModelAnalytics analytics;
    private readonly MapAttractionProductionStats productionStats;
    private MapId CurrentMap => gameData.Id;
    private IQueueModel<IGuestModel> Queue => guestManager.Queue;

    public MapAttractionModel(
        MapId mapId,
        GeneralGameSettingsData gameSettingsData,
        GameContextData gameData,
        MapAttractionData attractionData,
        IWorkstationBalanceModel balance,
        IWalletsProvider walletsProvider,
        ICoroutineRunner coroutineRunner,
        IQueueModel<IGuestModel> queue,
        ExitLineModel exitLine,
        IMapModifiers modifiers,
        IAnalyticsManager analytics,
        MapAttractionProductionStats productionStats)
    {
        MapId = mapId;
        this.data = attractionData;
        this.balance = balance;
        this.softCurrencyWallet = walletsProvider.GetSoftCurrencyWallet(mapId);
        this.hardCurrencyWallet = walletsProvider.HardCurrencyWallet;
        this.gameData = gameData;
        this.queue = queue;
        // Id reads from balance, so balance must already be assigned here.
        IncomeBoostModifier = new WorkstationTimedBoostHandler(modifiers.IncomeBoost, mapId, Id);

        // Runs before the guest and round managers exist and touches only balance and cached bonus
        // fields. No handlers can be attached to OnBonusLevelReached yet.
        UpdateBonusInterval();

        grandstand = new GrandstandModel();
        this.analytics = new MapAttractionModelAnalytics(gameData.AnalyticsData, analytics);
        this.productionStats = productionStats;
        // CurrentCapacity comes from productionStats, so productionStats has to be assigned on the
        // line before.
        guestManager = new AttractionGuestManager(this, queue, exitLine, grandstand, CurrentCapacity, coroutineRunner);
        // Each guest the manager receives pays CurrentIncome into the soft-currency wallet.
        guestManager.OnGuestReceived += GenerateIncome;
        guestManager.OnGuestDestinationReached += OnGuestReachedQueueDestination;

        GuestInteractionManager = new AttractionGuestInteractionManager(this, guestManager);

        // The round runner reads RoundDuration once, here, and gets its own timed boost handler
        // built from the round-time modifier.
        roundRunner = new AttractionRoundRunner(queue, RoundDuration, new WorkstationTimedBoostHandler(modifiers.RoundTimeBoost, mapId, Id), coroutineRunner, TimeProvider.Instance);
        roundRunner.OnRoundEnded += HandleRoundEnd;
        roundRunner.OnRoundReadyToStart += StartRound;
        RoundRunner = roundRunner;

        // Seeded with the current levels. Later upgrades keep it in step through the
        // Handle*Upgrade methods.
        scoreManager = new AttractionScoreManager(gameSettingsData, balance.MaxScore, IncomeLevel, QueueLevel, CapacityLevel);

        // Needs guestManager, because QueueCapacity writes to its queue.
        QueueCapacity = CurrentQueueSize;
        balance.OnBalanceUpdated += UpdateBalance;
        // Re-raises production stat changes as this model's OnProductionChange.
        productionStats.OnProductionChanged += () => OnProductionChange?.Invoke();
    }

    public void SetPosition(Vector3 position)
    {
        Position = position;
    }

    public void Interact()
    {
        OnInteraction?.Invoke(Id);
    }

    public QueueWaypointOffset GetOffsetInQueueByDistance(float distance)
    {
        return queue.GetOffsetInQueueByDistance(distance);
    }

    public void SetQueueWaypoints(IPathWaypoint[] waypoints)
    {
        guestManager.Queue.SetWaypoints(waypoints);
    }

    public void SetExitLineWaypoints(IPathWaypoint[] waypoints)
    {
        guestManager.ExitLine.SetWaypoints(waypoints);
    }

    public void SetGrandstandSeats(IGrandstandSeat[] seats)
    {
        grandstand.SetSeats(seats);
    }

    public void Build()
    {
        // Throws when the attraction is locked or already built. If Spend returns false, nothing
        // changes and no event fires.
        if (IsEntityLocked)
        {
            throw new InvalidOperationException("Attraction is not unlocked.");
        }

        if (IsEntityBuilt)
        {
            throw new InvalidOperationException("Attraction is already built.");
        }

        if (softCurrencyWallet.Spend(BuildCost))
        {
            // A fresh attraction goes from income level 0 to 1. The bonus interval is then
            // recomputed for the new level before listeners are notified.
            IncomeLevel++;
            UpdateBonusInterval();

            OnAttractionBuilt?.Invoke();
            productionStats.RaiseOnProductionChanged();
        }
    }

    public void UpgradeIncome()
    {
        // Holds the clamped level, so the max check below uses the same value as IncomeLevel.
        var currentLevel = IncomeLevel;

        if (!IsEntityBuilt)
        {
            throw new InvalidOperationException("Attraction was not built yet.");
        }

        if (currentLevel >= balance.MaxLevel)
        {
            throw new InvalidOperationException("Attraction is already at max level.");
        }
        if (softCurrencyWallet.Spend(IncomeUpgradeCost))
        {
            IncomeLevel++;
            HandleIncomeUpgrade();
            // Compares the new level's interval with the cached one before UpdateBonusInterval
            // replaces it. Entering a new interval therefore pays the hard-currency reward once,
            // and swapping these two steps would stop the reward.
            if (balance.GetLevelBonusInterval(IncomeLevel) != BonusLevelInterval)
            {
                hardCurrencyWallet.EarnSilent(balance.BonusLevelHardCurrencyReward, CurrencyEarnSource.RewardedVideo);
            }

            UpdateBonusInterval();

            OnIncomeUpgrade?.Invoke();
            productionStats.RaiseOnProductionChanged();
        }
    }
    public void UpgradeCapacity()
    {
        if (CapacityLevel >= balance.MaxCapacityLevel)
        {
            throw new InvalidOperationException("Attraction is already at max capacity level.");
        }

        // A failed Spend leaves the level unchanged. On success the score and analytics are
        // updated before the events fire.
        if (softCurrencyWallet.Spend(CapacityUpgradeCost))
        {
            CapacityLevel++;
            HandleCapacityUpgrade();

            OnCapacityUpgrade?.Invoke();
            productionStats.RaiseOnProductionChanged();
        }
    }
    public void UpgradeQueue()
    {
        if (QueueLevel >= balance.MaxQueueLevel)
        {
            throw new InvalidOperationException("Attraction is already at max queue level.");
        }

        if (softCurrencyWallet.Spend(QueueUpgradeCost))
        {
            QueueLevel++;
            HandleQueueUpgrade();

            OnQueueUpgrade?.Invoke();
            productionStats.RaiseOnProductionChanged();
        }
    }

    /// <summary>
    /// After prestige the refresh also re-raises OnAttractionBuilt when the attraction is built.
    /// </summary>
    public void OnPrestigeApplied()
    {
        RefreshValues(true);
    }

    public void RefreshValues()
    {
        RefreshValues(false);
    }

    /// <summary>
    /// Resyncs queue capacity and the bonus interval, then raises every upgrade event even if no
    /// level changed, so listeners re-read all values.
    /// </summary>
    private void RefreshValues(bool prestigeApplied)
    {
        QueueCapacity = CurrentQueueSize;
        UpdateBonusInterval();

        if (prestigeApplied && IsEntityBuilt)
        {
            OnAttractionBuilt?.Invoke();
        }

        OnIncomeUpgrade?.Invoke();
        OnCapacityUpgrade?.Invoke();
        OnQueueUpgrade?.Invoke();
        productionStats.RaiseOnProductionChanged();
    }

    private void HandleIncomeUpgrade()
    {
        scoreManager.HandleIncomeUpgrade(IncomeLevel);

        analytics.ImprovedStadium();
    }

    private void HandleCapacityUpgrade()
    {
        scoreManager.HandleCapacityUpgrade(CapacityLevel);

        analytics.SeatsUpgraded();
    }

    private void HandleQueueUpgrade()
    {
        scoreManager.HandleQueueUpgrade(QueueLevel);

        // Applies the new queue size right after the level rises; without this the queue keeps its
        // old capacity.
        QueueCapacity = CurrentQueueSize;

        analytics.QueueUpgraded();
    }

    /// <summary>
    /// Raises OnBonusLevelReached only when the interval for the current income level differs from
    /// the cached one. NextLevelBonus is the bonus at that interval's next bonus level.
    /// </summary>
    private void UpdateBonusInterval()
    {
        var interval = balance.GetLevelBonusInterval(IncomeLevel);
        if (interval != BonusLevelInterval)
        {
            BonusLevelInterval = interval;
            NextLevelBonus = balance.GetLevelBonus(BonusLevelInterval.NextBonusLevel);
            OnBonusLevelReached?.Invoke();
        }
    }

    private void HandleRoundEnd(IRoundRunner runner)
    {
        // Guests are released before the next round is prepared.
        guestManager.ReleaseGuests();
        runner.PrepareRound(true);
    }

    private void StartRound(IRoundRunner runner)
    {
        // Guests are consumed, up to CurrentCapacity, only when the runner reports that the round
        // started.
        if (runner.StartRound())
        {
            guestManager.ConsumeGuests(CurrentCapacity);
        }
    }

    private void OnGuestReachedQueueDestination()
    {
        // Skips guests that arrive while a round is already being prepared, so preparation is not
        // started twice.
        if (roundRunner.IsPreparingRound)
            return;

        roundRunner.PrepareRound(true);
    }

    private void GenerateIncome()
    {
        softCurrencyWallet.Earn(CurrentIncome, CurrencyEarnSource.Workstation);
    }

    private void UpdateBalance()
    {
        // Defers RefreshValues through MainThread.Schedule instead of running it inside the
        // balance event.
        MainThread.Schedule(RefreshValues);
    }

    public void Dispose()
    {
        // Unhooks the balance listener and disposes the owned parts before OnDisposed fires last.
        balance.OnBalanceUpdated -= UpdateBalance;
        productionStats.Dispose();
        roundRunner.Dispose();
        guestManager.Dispose();
        queue.Dispose();

        OnDisposed?.Invoke();
    }
}
