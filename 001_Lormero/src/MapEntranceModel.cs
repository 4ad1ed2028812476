/*
 * Runs a map entrance. The guest interaction manager creates the queues, and each new queue gets
 * an EntranceRoundRunner. Each finished round dequeues one guest, pays CurrentIncome into the soft
 * currency wallet and tries the next round, while guests reaching the express line pay without a
 * round. Round-time and queue upgrades are bought from the same wallet, update the saved levels
 * and notify listeners. Bottleneck reports from the interaction manager pass through
 * EntranceBottleneckDetector unless both levels are maxed, and production figures are delegated to
 * MapEntranceProductionStats.
 */
using System;
using System.Collections.Generic;
using Lormero;
using UnityEngine;
using Lormero.Ads.Utils;

public class MapEntranceModel : IMapEntranceModel
{
    public event Action OnDisposed;
    public event Action OnRoundTimeUpgrade;
    public event Action OnQueueUpgrade;
    public event EntityInteractionHandler OnInteraction;
    public event Action OnProductionChange;
    public event Action OnBottleneckDetected;
    public event Action OnBottleneckEnded;
    
    public event Action<IEntranceQueueModel, IGuestModel> OnGuestConsumed; 
    public event Action OnExpressGuestConsumed; 
    public event Action<IEntranceQueueModel> OnQueueCreated;
    
    /// <summary>
    /// Entrance data.
    /// </summary>
    private readonly MapEntranceData data;
    
    /// <summary>
    /// Model is responsible for: controlling upgrade state, updating production and popping guests from queue.
    /// </summary>
    private readonly IEntranceBalanceModel balance;
    
    /// <summary>
    /// Currency wallet where we put our installer income on guest consumption.
    /// </summary>
    private readonly ISoftCurrencyWalletModel softCurrencyWallet;
    
    /// <summary>
    /// Component required to perform delayed activities, such as a round.
    /// </summary>
    private readonly ICoroutineRunner coroutineRunner;
    
    /// <summary>
    /// Handler to control modifier state and properties.
    /// </summary>
    private readonly IWorkstationTimedBoostHandler roundTimeBoost;
    
    /// <summary>
    /// Rounds runners.
    /// </summary>
    private readonly List<EntranceRoundRunner> roundRunners;
    
    /// <summary>
    /// Component responsible for managing queues and guests interaction. 
    /// </summary>
    private readonly EntranceGuestInteractionManager guestInteractionManager;
    
    /// <summary>
    /// Model is responsible for storing production state and calculating overall production stats.
    /// </summary>
    private readonly MapEntranceProductionStats productionStats;

    /// <summary>
    /// Detects and raises bottleneck events
    /// </summary>
    private readonly EntranceBottleneckDetector bottleneckDetector;
    
    public IGuestInteractable GuestInteractionManager => guestInteractionManager;
    public IReadOnlyList<IEntranceQueueModel> Queues => guestInteractionManager.EntranceQueues;
    public IReadOnlyList<EntranceRoundRunner> RoundRunners => roundRunners;
    public Vector3 ExitPosition { get; set; }
    public MapId MapId { get; }
    public Vector3 Position { get; private set; }
    public WorkstationId Id => balance.Id;
    /// <summary>
    /// Reads clamp the saved level to the balance maximum, so a stored 12 with a maximum of 10
    /// reads as 10; writes store the value unclamped.
    /// </summary>
    public int RoundTimeLevel { get => Mathf.Min(data.RoundTimeLevel, MaxRoundTimeLevel); private set => data.RoundTimeLevel = value; }
    public int QueueLevel { get => Mathf.Min(data.QueueLevel, MaxQueueLevel); private set => data.QueueLevel = value; }
    public int MaxRoundTimeLevel => balance.MaxRoundTimeLevel;
    public int MaxQueueLevel => balance.MaxQueueLevel;
    public Number CurrentIncome => productionStats.CurrentIncome;
    public float CurrentRoundTime => productionStats.CurrentRoundTime;
    public int CurrentQueueSize => productionStats.CurrentQueueSize;
    public float RoundDuration => productionStats.RoundDuration;
    public bool CanGenerate => productionStats.CanGenerate;
    public Number CurrentProductionPerSecond => productionStats.CurrentProductionPerSecond;
    IProductionStats IIncomeGenerator.Stats => productionStats;
    
    /// <summary>
    /// At the maximum level both next values equal the current ones, because the next level is
    /// clamped.
    /// </summary>
    public float NextRoundTime => balance.GetRoundTime(Mathf.Min(RoundTimeLevel + 1, MaxRoundTimeLevel));
    public int NextQueueSize => balance.GetQueueSize(Mathf.Min(QueueLevel + 1, MaxQueueLevel));
    /// <summary>
    /// Price of leaving the current level; the upgrade methods read it before the increment.
    /// </summary>
    public Number RoundTimeUpgradeCost => balance.GetRoundTimeUpgradeCost(RoundTimeLevel);
    public Number QueueUpgradeCost => balance.GetQueueUpgradeCost(QueueLevel);
    public LevelBonusInterval BonusLevelInterval { get; private set; }
    public float NextLevelBonus { get; private set; }

    /// <summary>
    /// These compare the clamped levels, so they become true exactly when the getters reach the
    /// balance maximum.
    /// </summary>
    public bool IsMaxRoundTimeLevel => RoundTimeLevel >= MaxRoundTimeLevel;
    public bool IsMaxQueueLevel => QueueLevel >= MaxQueueLevel;

    public MapEntranceModel(MapId mapId, MapEntranceData data, IEntranceBalanceModel balance,
                            ISoftCurrencyWalletModel softCurrencyWallet, ICoroutineRunner coroutineRunner,
                            IWorkstationTimedBoostHandler roundTimeBoost, IEntranceQueueFactory queueFactory,
                            MapEntranceProductionStats productionStats, ITimeProvider timeProvider)
    {
        MapId = mapId;
        this.data = data;
        this.balance = balance;
        this.softCurrencyWallet = softCurrencyWallet;
        this.coroutineRunner = coroutineRunner;
        this.roundTimeBoost = roundTimeBoost;
        this.productionStats = productionStats;

        // The detector and the interaction manager are owned here and disposed in Dispose.
        bottleneckDetector = new EntranceBottleneckDetector(timeProvider, coroutineRunner);
        guestInteractionManager = new EntranceGuestInteractionManager(this, queueFactory);
        // QueueLevel only sizes the list's initial capacity; runners are added as queues are
        // created.
        roundRunners = new List<EntranceRoundRunner>(QueueLevel);
        
        bottleneckDetector.OnBottleneckStarted += RaiseBottleneckDetected;
        bottleneckDetector.OnBottleneckEnded += RaiseBottleneckEnded;
        // Reports from the interaction manager go through HandleBottleneckDetected, while the
        // detector's start and end events are re-raised as OnBottleneckDetected and
        // OnBottleneckEnded.
        guestInteractionManager.OnBottleneckDetected += HandleBottleneckDetected;
        guestInteractionManager.OnEntityReachedExpressLine += OnEntityReachedExpressLine;
        guestInteractionManager.OnQueueCreated += HandleQueueCreated;
        
        balance.OnBalanceUpdated += UpdateBalance;
        productionStats.OnProductionChanged += () => OnProductionChange?.Invoke();
    }
    
    public void Build() { }

    public void SetPosition(Vector3 position) => Position = position;
    
    public void Interact() => OnInteraction?.Invoke(Id);

    public void SetCurrencyGenerationInfo(ICurrencyGenerationInfo info) => productionStats.SetCurrencyGenerationInfo(info);
    
    public IReadOnlyList<IEntranceQueueModel> SetQueuesWaypoints(IPathWaypoint[][] queueWaypoints) => 
        guestInteractionManager.SetQueuesWaypoints(queueWaypoints);

    public void SetExpressLineWaypoints(IPathWaypoint[] waypoints) => guestInteractionManager.SetExpressLineWaypoints(waypoints);
    
    public void UpgradeRoundTime()
    {
        // Throws at the maximum; IsMaxRoundTimeLevel gives the same test without the exception.
        if (RoundTimeLevel >= balance.MaxRoundTimeLevel)
            throw new InvalidOperationException("Attraction is already at max capacity level.");

        // If Spend returns false, nothing changes and no event is raised.
        if (softCurrencyWallet.Spend(RoundTimeUpgradeCost))
        {
            // Incrementing first matters: RoundDuration reads the new level through the production
            // stats, and each runner applies the new default when its next StartRound re-evaluates
            // the modifier.
            RoundTimeLevel++;
            foreach (EntranceRoundRunner runner in roundRunners)
                runner.SetDefaultRoundDuration(RoundDuration);
            // A purchase ends any bottleneck in progress in the detector.
            bottleneckDetector.HandleBottleneckEnd();
            OnRoundTimeUpgrade?.Invoke();
            productionStats.RaiseOnProductionChanged();    
        }
    }

    public void UpgradeQueue()
    {
        if (QueueLevel >= balance.MaxQueueLevel)
            throw new InvalidOperationException("Attraction is already at max queue level.");

        if (softCurrencyWallet.Spend(QueueUpgradeCost))
        {
            QueueLevel++;
            bottleneckDetector.HandleBottleneckEnd();
            OnQueueUpgrade?.Invoke();
            // Listeners recompute production, which depends on the queue level.
            productionStats.RaiseOnProductionChanged();    
        }
    }

    /// <summary>
    /// Re-raises both upgrade events and a production change without changing any level, so
    /// listeners re-read their values after a balance update.
    /// </summary>
    public virtual void OnPrestigeApplied()
    {
        OnRoundTimeUpgrade?.Invoke();
        OnQueueUpgrade?.Invoke();
        productionStats.RaiseOnProductionChanged();    
    }

    /// <summary>
    /// Checks if the model is running on its max production state.
    /// </summary>
    private void HandleBottleneckDetected()
    {
        // With both levels at maximum no upgrade remains, so no bottleneck is started.
        if (IsMaxQueueLevel && IsMaxRoundTimeLevel)
            return;
        
        bottleneckDetector.HandleBottleneckStart();
    }

    private void StartRound(IRoundRunner runner) => runner.StartRound();

    /// <summary>
    /// Generates currency based on the current income.
    /// </summary>
    private void GenerateIncome()
    {
        // CurrentIncome comes from the production stats, which need SetCurrencyGenerationInfo to
        // have been called.
        softCurrencyWallet.Earn(CurrentIncome, CurrencyEarnSource.Workstation);
    }

    private void HandleQueueCreated(IEntranceQueueModel queue)
    {
        // Later round-time upgrades reach the runner through UpgradeRoundTime.
        EntranceRoundRunner runner = new EntranceRoundRunner(queue, RoundDuration, roundTimeBoost, coroutineRunner, TimeProvider.Instance);
        // Ties this runner's round end to ConsumeGuests for its own queue.
        runner.OnRoundEnded += HandleRoundEnded;
        roundRunners.Add(runner);
        
        OnQueueCreated?.Invoke(queue);
    }

    /// <summary>
    /// The cast holds because only EntranceRoundRunner instances subscribe to this handler.
    /// </summary>
    private void HandleRoundEnded(IRoundRunner runner) => ConsumeGuests((EntranceRoundRunner)runner);

    /// <summary>
    /// Consumes guests, generating currency for each guest, starts next round.
    /// </summary>
    private void ConsumeGuests(EntranceRoundRunner runner)
    {
        IEntranceQueueModel queue = runner.Queue;
        // Exactly one guest leaves per round; a runner only starts when its queue has a ready
        // guest.
        IGuestModel entity = queue.DequeueEntities(1)[0];
        // ExitPosition is the zero vector until it is set.
        entity.LeaveEntrance(ExitPosition); 
        
        GenerateIncome();
            
        OnGuestConsumed?.Invoke(queue, entity);
        // Succeeds only if another guest is already ready; otherwise the runner's own
        // OnEntityReady handler starts the next round.
        StartRound(runner);
    }

    /// <summary>
    /// Express guests pay the full CurrentIncome without a round or a dequeue; only
    /// IAttractionEntity guests are sent to the exit here.
    /// </summary>
    private void OnEntityReachedExpressLine(IQueueableEntity entity)
    {
        GenerateIncome();
        
        if (entity is IAttractionEntity attractionEntity)
            attractionEntity.LeaveEntrance(ExitPosition);
        
        OnExpressGuestConsumed?.Invoke();
    }

    private void UpdateBalance()
    {
        // Hands OnPrestigeApplied to MainThread.Schedule instead of calling it inline from the
        // balance event.
        MainThread.Schedule(OnPrestigeApplied);
    }

    private void RaiseBottleneckDetected() => OnBottleneckDetected?.Invoke();
    private void RaiseBottleneckEnded() => OnBottleneckEnded?.Invoke();
    
    public void Dispose()
    {
        // Owned components are disposed first. Round handlers are then removed before each runner
        // is stopped, and OnDisposed is raised last.
        bottleneckDetector.Dispose();
        productionStats.Dispose();
        guestInteractionManager.Dispose();
        
        foreach (EntranceRoundRunner runner in roundRunners)
        {
            runner.OnRoundEnded -= HandleRoundEnded;
            runner.Dispose();
        }
        
        OnDisposed?.Invoke();
    }
}
