using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Wraps one reusable NavMeshPath; PixoNavMesh fills Corners and Status after each calculation.
/// </summary>
public class PixoNavMeshPath : INavMeshPath
{
    public NavMeshPath Path { get; } = new NavMeshPath();
    public Vector3[] Corners { get; set; } = new Vector3[0];
    public NavMeshPathStatus Status { get; set; } = NavMeshPathStatus.PathInvalid;

    public void ClearCorners()
    {
        Path.ClearCorners();
        Corners = new Vector3[0];
    }

    public int GetCornersNonAlloc(Vector3[] results) => Path.GetCornersNonAlloc(results);
}
