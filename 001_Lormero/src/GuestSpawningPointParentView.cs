using System.Linq;
using UnityEngine;

/// <summary>
/// Runs in edit mode too, so reparenting children in the editor refreshes the serialized spawn point
/// list.
/// </summary>
[ExecuteAlways]
public class GuestSpawningPointParentView : MonoBehaviour
{
    [SerializeField] private Transform[] guestSpawnPoints;
    public Transform[] GuestSpawnPoints => guestSpawnPoints;

    private void OnTransformChildrenChanged() => guestSpawnPoints = GetComponentsInChildren<Transform>()
        .Where(x => x != transform)
        .ToArray();
}
