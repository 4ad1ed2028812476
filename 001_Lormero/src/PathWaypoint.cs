/*
 * A waypoint backed by a scene object; IsDestroyed relies on Unity's equality check for destroyed
 * objects.
 */
using UnityEngine;

public class PathWaypoint : MonoBehaviour, IPathWaypoint
{
	public Vector3 Position => transform.position;
	public bool IsDestroyed => this == null;
}
