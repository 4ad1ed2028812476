/*
 * Queue path that adds spacing between entities plus lookups of a position by queue index and an
 * offset by distance.
 */
using UnityEngine;

public interface IQueuePath : IPath {
    float Spacing { get; }

    QueueWaypointOffset GetOffsetByDistance(float distance);
    Vector3 GetPositionInQueue(int queuePositionIndex);
}
