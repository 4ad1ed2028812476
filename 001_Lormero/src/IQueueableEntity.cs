/*
 * Map entity that can stand in a queue, following a path with a priority and being notified on
 * entering and leaving. It reports when it has reached its destination.
 */
using System;
using UnityEngine;

public interface IQueueableEntity : IMapEntity {
    event Action<IQueueableEntity> OnQueueDestinationReached;

    bool HasReachedDestination { get; }

    void OnEnterQueue();
    void FollowPath(Vector3[] path, int queuePriority);
    void SetPosition(Vector3 position);
    void OnLeaveQueue();
}
