/*
 * Connects the entrance model to its map view. It pairs model queues with queue views, keeps one
 * round timer per queue, shows queues as open or closed, and plays particles and sound when guests
 * are consumed. The view's OnEarlyMeshChanged event rebuilds the queue waypoints, the
 * queue-to-view map and the timers, so these exist only once a mesh has been placed. An
 * EntranceEvolutionController loads that mesh when it is initialized.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapEntranceController : MapEntityController<IMapEntranceModel, MapEntranceView>
{
    /// <summary>
    /// Filled only in OnMeshChanged; the guest feedback handlers look queue views up here.
    /// </summary>
    private readonly Dictionary<IEntranceQueueModel, MapEntranceQueueView> queues = new Dictionary<IEntranceQueueModel, MapEntranceQueueView>();
    private readonly List<MapEntityTimerUIController> timers = new List<MapEntityTimerUIController>();
    private readonly EntranceEvolutionController evolutionManager;
    private readonly ISoundEffectsModel audioModel;
    private readonly IEpicUpgradeManagerModel epicUpgrades;

    public MapEntranceController(IMapEntranceModel model, IEpicUpgradeManagerModel epicUpgrades, MapEntranceView view, ISoundEffectsModel audioModel) : base(model, view, audioModel)
    {
        this.epicUpgrades = epicUpgrades;
        this.audioModel = audioModel;
        evolutionManager = new EntranceEvolutionController(view);

        // The model gets the exit point in world space from the view's transform.
        model.ExitPosition = view.ExitPosition.position;
        view.SetCurrencyParticlesTexture(ResourcesDatabase<CurrencyDatabase>.Instance.GetByMap(model.MapId).HighQualityIcon.texture);

        // Listeners are added before Initialize so that a mesh change raised while the evolution
        // controller loads its mesh reaches OnMeshChanged.
        AddListeners();
        evolutionManager.Initialize();
    }

    private void OnMeshChanged()
    {
        IPathWaypoint[][] queuePaths = view.QueueViews.Select(x => x.Waypoints).ToArray();
        model.SetQueuesWaypoints(queuePaths);
        model.SetExpressLineWaypoints(view.ExpressLineView.Waypoints);

        queues.Clear();
        // Model queue i is paired with view queue i by index, so the view needs at least as many
        // queue views as the model has queues.
        for (int i = 0; i < model.Queues.Count; i++)
        {
            queues[model.Queues[i]] = view.QueueViews[i];
        }

        foreach (KeyValuePair<IEntranceQueueModel, MapEntranceQueueView> queue in queues)
        {
            queue.Key.TimerPivot = queue.Value.TimerPivot;
        }

        EvaluateQueueViewsStatus();
        // Timers are rebuilt after the map, because each new timer is placed at the TimerPivot
        // assigned just above.
        HandleQueueCreated();
    }

    private void AddListeners()
    {
        epicUpgrades.OnUpgradeBought += HandleEpicUpgradeBought;
        model.OnGuestConsumed += ConsumeGuestFeedback;
        model.OnExpressGuestConsumed += OnExpressGuestConsumed;
        model.OnQueueUpgrade += OnQueueUpgrade;
        view.OnEarlyMeshChanged += OnMeshChanged;
    }
    
    private void HandleQueueCreated()
    {
        foreach (MapEntityTimerUIController timer in timers)
        {
            timer.Dispose();
        }
        timers.Clear();
        
        foreach (var queue in queues)
        {
            // First throws unless each queue has a round runner whose Queue is that queue.
            timers.Add(new MapEntityTimerUIController(model.RoundRunners.First(x => x.Queue == queue.Key), MapEntityTimerUIViewFactory.Create(queue.Key.TimerPivot)));
        }
    }

    private void RemoveListeners()
    {
        epicUpgrades.OnUpgradeBought -= HandleEpicUpgradeBought;
        model.OnGuestConsumed -= ConsumeGuestFeedback;
        model.OnExpressGuestConsumed -= OnExpressGuestConsumed;
        model.OnQueueUpgrade -= OnQueueUpgrade;
        view.OnEarlyMeshChanged -= OnMeshChanged;
    }

    private void HandleEpicUpgradeBought(int id)
    {
        if (epicUpgrades.GetUpgrade(id).WorkstationId != model.Id)
        {
            return;
        }

        view.PlayMilestoneAnimation();
    }

    private void OnQueueUpgrade()
    {
        EvaluateQueueViewsStatus();
    }

    private void EvaluateQueueViewsStatus()
    {
        foreach (var queue in queues)
        {
            if (queue.Key.IsBuilt)
            {
                queue.Value.SetAsOpen();
            }
            else
            {
                queue.Value.SetAsClosed();
            }
        }
    }

    private void ConsumeGuestFeedback(IEntranceQueueModel queueModel, IGuestModel _)
    {
        // The indexer throws if this queue was not mapped in OnMeshChanged.
        MapEntranceQueueView queueView = queues[queueModel];
        view.PlayParticles(queueView);
        audioModel.PlayGuestSoftCurrency(view.AudioSource);
    }
    
    private void OnExpressGuestConsumed()
    {
        view.PlayParticles(view.ExpressLineView);
    }

    public override void Dispose()
    {
        base.Dispose();
        evolutionManager.Dispose();

        foreach (MapEntityTimerUIController timer in timers)
        {
            timer.Dispose();
        }
        
        RemoveListeners();
    }
}
