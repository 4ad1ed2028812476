/*
 * Wraps a Unity NavMeshPath, exposing its corners and status, clearing them, and copying corners
 * without allocation into a caller-supplied array.
 */
using UnityEngine;
using UnityEngine.AI;

public interface INavMeshPath {
    NavMeshPath Path { get; }
    Vector3[] Corners { get; set; }
    NavMeshPathStatus Status { get; set; }

    void ClearCorners();
    int GetCornersNonAlloc(Vector3[] results);
}
