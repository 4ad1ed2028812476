/*
 * Stores the waypoint positions in both directions when SetWaypoints is called, so every path
 * query just returns one of the two cached arrays.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Most basic path used. A direct line between the waypoints.
/// </summary>
public class LinePath : IPath
{
	private Vector3[] waypoints;
	private Vector3[] reversedWaypoints;

	public Vector3 HeadPosition => waypoints[0];
	public Vector3 TailPosition => reversedWaypoints[0];

	public bool WaypointsValid
	{
		get
		{
			if (waypoints == null)
			{
				return false;
			}

			return waypoints.All(x => true);
		}
	}

	/// <summary>
	/// Both arrays are built once here, so later moves of the waypoint objects are not seen until
	/// this is called again.
	/// </summary>
	public void SetWaypoints(IPathWaypoint[] waypoints)
	{
		this.waypoints = waypoints.Select(x => x.Position).ToArray();

		this.reversedWaypoints = waypoints.Select(x => x.Position).Reverse().ToArray();
	}

	public Vector3[] GetPathToHead()
	{
		return this.reversedWaypoints;
	}

	public Vector3[] GetPathToTail()
	{
		return this.waypoints;
	}

	/// <summary>
	/// Only the order of the two indices matters, and the whole line is always returned; for
	/// example, GetPath(3, 1) gives the reversed array.
	/// </summary>
	public Vector3[] GetPath(int fromPos, int toPos)
	{
		if (fromPos > toPos)
		{
			return GetPathToHead();
		}

		return GetPathToTail();
	}
}
