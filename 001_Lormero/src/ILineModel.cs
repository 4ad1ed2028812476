/*
 * Line built from waypoints given to SetWaypoints, exposing its entrance and exit positions and
 * whether its path is valid.
 */
using UnityEngine;

public interface ILineModel {
    bool PathValid { get; }
    Vector3 EntrancePosition { get; }
    Vector3 ExitPosition { get; }

    void SetWaypoints(IPathWaypoint[] waypoints);
}
