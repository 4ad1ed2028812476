/*
 * Waypoint with a world position and a flag telling whether it was destroyed.
 */
using UnityEngine;

public interface IPathWaypoint {
    Vector3 Position { get; }
    bool IsDestroyed { get; }
}
