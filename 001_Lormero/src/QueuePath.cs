/*
 * Places queued entities along a line of waypoints, with index 0 as the head and slots Spacing
 * apart measured from the head. SetWaypoints precomputes the segment lengths. A slot is located by
 * walking the cumulative lengths to a waypoint index plus a distance along the next segment.
 * GetPath walks from an origin slot, or from the tail when coming from outside, back through the
 * waypoints to a destination slot nearer the head. Only movement toward the head is supported.
 */
using System;
using System.Linq;
using Object = UnityEngine.Object;
using UnityEngine;

/// <summary>
/// A waypoint index plus the distance from that waypoint toward the next one.
/// </summary>
public readonly struct QueueWaypointOffset
{
	public readonly int WaypointIndex;
	public readonly float Offset;

	public QueueWaypointOffset(int referenceWaypointIndex, float offset)
	{
		this.WaypointIndex = referenceWaypointIndex;
		this.Offset = offset;
	}

	public override string ToString()
	{
		return $"WaypointIndex={WaypointIndex}, Offset={Offset:R}";
	}
}

public class QueuePath : IQueuePath
{
	public const string EX_QUEUE_DISTANCE_OVERFLOW = "Queue length ({0}) is not big enough for distance {1}";
	public const string EX_QUEUE_POSITION_OVERFLOW = "Queue is not big enough for position {0}";

	/// <summary>
	/// As an origin it stands for the tail; as a destination it stands for the head.
	/// </summary>
	public const int FROM_OUTSIDE = -1;

	private IPathWaypoint[] waypoints;

	private float[] segmentDistances;
	private QueueWaypointOffset tailPosition;
	private QueueWaypointOffset headPosition;

	public Vector3 HeadPosition => waypoints[0].Position;
	public Vector3 TailPosition => waypoints[waypoints.Length - 1].Position;

	public bool WaypointsValid
	{
		get
		{
			if (waypoints == null)
			{
				return false;
			}

			return !waypoints.Any(x => x.IsDestroyed);
		}
	}

	public float Spacing { get; }

	public QueuePath(float entityRadius)
	{
		// Slots are three radii apart, so a radius of 0.5 gives a spacing of 1.5.
		this.Spacing = entityRadius * 3;
	}

	public void SetWaypoints(IPathWaypoint[] waypoints)
	{
		this.waypoints = waypoints;

		// There is one distance per pair of neighbouring waypoints, so an empty array makes the
		// size negative and throws.
		segmentDistances = new float[waypoints.Length - 1];
		for (int i = 1; i < waypoints.Length; i++)
		{
			var distance = Vector3.Distance(waypoints[i - 1].Position, waypoints[i].Position);
			segmentDistances[i - 1] = distance;
		}

		tailPosition = new QueueWaypointOffset(waypoints.Length - 1, segmentDistances.LastOrDefault());
		headPosition = new QueueWaypointOffset(0, 0);
	}

	public Vector3[] GetPathToHead()
	{
		return GetPath(FROM_OUTSIDE, 0);
	}

	public Vector3[] GetPathToTail()
	{
		throw new NotSupportedException("Queue can only move to head");
	}

	/// <summary>
	/// With a spacing of 1.5 and segments of 2 and 3, slot 2 is at distance 3, which lands 1 unit
	/// past waypoint 1 toward waypoint 2.
	/// </summary>
	public Vector3 GetPositionInQueue(int queuePositionIndex)
	{
		var position = FindPositionInQueue(queuePositionIndex, false);
		return Vector3.MoveTowards(waypoints[position.WaypointIndex].Position,
			waypoints[position.WaypointIndex + 1].Position, position.Offset);
	}

	public Vector3[] GetPath(int fromPos, int toPos)
	{
		QueueWaypointOffset firstPosition, lastPosition;

		try
		{
			firstPosition = FindPositionInQueue(fromPos, true);
			lastPosition = FindPositionInQueue(toPos, false);
		}
		catch (AggregateException ex)
		{
			Debug.LogException(ex);
			return new[] {TailPosition};
		}

		// With four waypoints, going from outside (index 3) to slot 0 gives length 4: waypoints 3,
		// 2 and 1, then the point at waypoint 0.
		var result = new Vector3[1 + firstPosition.WaypointIndex - lastPosition.WaypointIndex];

		for (int i = 0; i < result.Length - 1; i++)
		{
			result[i] = waypoints[firstPosition.WaypointIndex - i].Position;
		}

		result[result.Length - 1] = Vector3.MoveTowards(waypoints[lastPosition.WaypointIndex].Position,
			waypoints[lastPosition.WaypointIndex + 1].Position, lastPosition.Offset);


		return result;
	}

	public QueueWaypointOffset GetOffsetByDistance(float distance)
	{
		var cumDistance = 0f;
		for (var i = 0; i < segmentDistances.Length; i++)
		{
			var segmentDistance = segmentDistances[i];
			cumDistance += segmentDistance;
			// The strict comparison means a distance exactly equal to the total length overflows;
			// with segments of 2 and 3, a distance of 5 throws.
			if (distance < cumDistance)
			{
				return new QueueWaypointOffset(i, segmentDistance - (cumDistance - distance));
			}
		}

		throw new InvalidOperationException(string.Format(EX_QUEUE_DISTANCE_OVERFLOW, cumDistance, distance));
	}

	private QueueWaypointOffset FindPositionInQueue(int position, bool isOrigin)
	{
		if (position == FROM_OUTSIDE)
		{
			return isOrigin ? tailPosition : headPosition;
		}

		try
		{
			return GetOffsetByDistance(position * Spacing);
		}
		catch (InvalidOperationException ex)
		{
			// Wrapping the error lets GetPath catch only the slot-overflow case.
			throw new AggregateException(string.Format(EX_QUEUE_POSITION_OVERFLOW, position), ex);
		}
	}
}
