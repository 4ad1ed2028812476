/*
 * Wraps Unity NavMesh path calculation and position sampling behind an interface, using an area
 * mask and filling an INavMeshPath.
 */
using UnityEngine;
using UnityEngine.AI;

public interface INavMesh {
    int AllAreas { get; }

    bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, INavMeshPath path);
    bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask);
}
