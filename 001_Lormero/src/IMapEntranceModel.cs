/*
 * Entrance of a map that exposes its guest queues and their round runners. It raises events when a
 * queue is created, when a guest or express guest is consumed, and when a bottleneck starts or
 * ends. It combines the entrance upgrade, income and interaction contracts. SetQueuesWaypoints
 * takes one waypoint array per queue and returns the queue list, while the express line gets its
 * own waypoints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IMapEntranceModel : IUpgradeableEntrance, IIdentifiableWorkstation, IIncomeGenerator, IMapEntity,
    IInteractableEntity, IDisposableEvent {
    event Action OnBottleneckDetected;
    event Action OnBottleneckEnded;
    event Action<IEntranceQueueModel, IGuestModel> OnGuestConsumed;
    event Action<IEntranceQueueModel> OnQueueCreated;
    event Action OnExpressGuestConsumed;

    MapId MapId { get; }
    IGuestInteractable GuestInteractionManager { get; }
    IReadOnlyList<IEntranceQueueModel> Queues { get; }
    IReadOnlyList<EntranceRoundRunner> RoundRunners { get; }
    Vector3 ExitPosition { get; set; }
    Lormero.Number CurrentIncome { get; }

    void OnPrestigeApplied();
    void SetExpressLineWaypoints(IPathWaypoint[] waypoints);
    IReadOnlyList<IEntranceQueueModel> SetQueuesWaypoints(IPathWaypoint[][] pathWaypoint);
}
