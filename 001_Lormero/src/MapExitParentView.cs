/*
 * Keeps its exit list in sync with its children, even in edit mode.
 */
using System.Linq;
using UnityEngine;

[ExecuteAlways]
public class MapExitParentView : MonoBehaviour
{
    [SerializeField] private MapExitView[] mapExits;
    public MapExitView[] MapExits => mapExits;

    /// <summary>
    /// Each active descendant other than this object is listed, gaining a MapExitView if it has
    /// none.
    /// </summary>
    private void OnTransformChildrenChanged() => mapExits = GetComponentsInChildren<Transform>()
        .Where(x => x != transform)
        .Select(x => x.TryGetComponent<MapExitView>(out var existing) ? existing : x.gameObject.AddComponent<MapExitView>()).ToArray();
}
