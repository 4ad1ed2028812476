using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Generic disposable queue of entities laid along a line. It enqueues entities, optionally forcing
/// them to count as arrived, and dequeues several at once with optional repositioning of the rest.
/// It reports count, capacity, free slots and ready entities, and maps queue indices and distances
/// to positions using its spacing.
/// </summary>
public interface IQueueModel<TEntity> : ILineModel, IEnumerable<TEntity>, IDisposable {
    event Action<int> OnCapacityChange;
    event Action OnEntityReady;

    bool HasSlots { get; }
    int Count { get; }
    int EntitiesReady { get; }
    int Capacity { get; set; }
    float Spacing { get; }

    bool Enqueue(TEntity entity, bool forceDestinationReached = false);
    TEntity[] DequeueEntities(int entityCount, bool repositionRemainingEntities = true);
    QueueWaypointOffset GetOffsetInQueueByDistance(float distance);
    void RepositionRemainingEntitiesInQueue();
    Vector3 GetPositionInQueue(int queuePositionIndex);
}
