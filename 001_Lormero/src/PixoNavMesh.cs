using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The game's INavMesh over Unity's NavMesh; a calculated path is copied into the wrapper's corners
/// and status.
/// </summary>
public class PixoNavMesh : INavMesh
{
    public static INavMesh Instance { get; } = new PixoNavMesh();

    public int AllAreas => NavMesh.AllAreas;

    public bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, INavMeshPath path)
    {
        bool found = NavMesh.CalculatePath(sourcePosition, targetPosition, areaMask, path.Path);
        path.Corners = path.Path.corners;
        path.Status = path.Path.status;
        return found;
    }

    public bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) =>
        NavMesh.SamplePosition(sourcePosition, out hit, maxDistance, areaMask);
}
