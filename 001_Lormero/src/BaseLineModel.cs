/*
 * Base for line models over an IPath: subclasses choose which path end is the entrance and which
 * is the exit, while waypoints and validity go straight to the path.
 */
using UnityEngine;

public abstract class BaseLineModel : ILineModel
{
    protected readonly IPath linePath;
    public abstract Vector3 EntrancePosition { get; }
    public abstract Vector3 ExitPosition { get; }
    public bool PathValid => linePath.WaypointsValid;

    public BaseLineModel(IPath path)
    {
        linePath = path;
    }

    public virtual void SetWaypoints(IPathWaypoint[] waypoints)
    {
        linePath.SetWaypoints(waypoints);
    }
}
