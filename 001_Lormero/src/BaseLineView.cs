/*
 * Holds an ordered path of waypoints, draws it in the editor as red segments and rebuilds the list
 * from its children whenever the hierarchy under it changes.
 */
using System.Linq;
using UnityEngine;

public class BaseLineView : MonoBehaviour
{
    [SerializeField]
    protected PathWaypoint[] waypoints;

    public PathWaypoint[] Waypoints => waypoints;

    private void OnDrawGizmos()
    {
        Gizmos.color = ColorPresets.Red;
        if (waypoints != null)
        {
            // Starting at 1 draws one segment per adjacent pair, so three waypoints give two
            // lines; any null entry skips both segments that touch it.
            for (int i = 1; i < waypoints.Length; i++)
            {
                if (waypoints[i - 1] != null && waypoints[i] != null)
                {
                    Gizmos.DrawLine(waypoints[i - 1].Position, waypoints[i].Position);
                }
            }
        }
    }

    private void OnTransformChildrenChanged()
    {
        // Rebuilt in hierarchy order, which sets the order in which the path is walked.
        waypoints = GetComponentsInChildren<PathWaypoint>().ToArray();
    }
}
