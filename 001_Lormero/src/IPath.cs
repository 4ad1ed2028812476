/*
 * Path built from waypoints, with head and tail positions, a validity flag, and point arrays
 * toward either end or between two positions.
 */
using UnityEngine;

public interface IPath {
    Vector3 HeadPosition { get; }
    Vector3 TailPosition { get; }
    bool WaypointsValid { get; }

    void SetWaypoints(IPathWaypoint[] waypoints);
    Vector3[] GetPathToHead();
    Vector3[] GetPathToTail();
    Vector3[] GetPath(int fromPos, int toPos);
}
