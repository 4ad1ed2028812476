/*
 * Base for objects whose visual mesh is swapped at runtime. ReplaceMesh stores and statically
 * batches the new mesh. It then destroys the previous mesh along with its combined meshes and lets
 * the subclass react. Last, it raises the early and the regular change events, in that order.
 * Dispose releases the active mesh and destroys the whole object.
 */
using UnityEngine;

public abstract class BaseMeshReplaceable : MonoBehaviour, IMeshReplaceable
{
    public event System.Action OnEarlyMeshChanged;

    public event System.Action OnMeshChanged;

    [SerializeField] private ResourcesMapper evolution;

    private GameObject activeMesh;

    public virtual Transform Transform => transform;

    public string Name => name;

    public ResourcesMapper Evolution => evolution;

    public bool HasMesh => activeMesh != null;

    /// <summary>
    /// Releases current mesh if existing and makes the passed mesh the active one.
    /// </summary>
    /// <returns>the previously active mesh</returns>
    public virtual GameObject ReplaceMesh(GameObject mesh)
    {
        var previousMesh = activeMesh;
        // activeMesh is set before the subclass hook and the events run, so HasMesh already
        // reflects the new mesh inside them.
        activeMesh = mesh;

        StaticBatchingUtility.Combine(mesh);

        ReleaseMesh(previousMesh);
	    HandleMeshChange(mesh);

        OnEarlyMeshChanged?.Invoke();
        OnMeshChanged?.Invoke();
        
        return previousMesh;
    }

    private void ReleaseMesh(GameObject mesh)
    {
        if (mesh != null)
        {
            CombinedMeshUtils.UnloadCombinedMeshes(mesh.transform);
            // The old mesh is removed at once rather than at the end of the frame.
            DestroyImmediate(mesh);
        }
    }
    
    public virtual void Dispose()
    {
        ReleaseMesh(activeMesh);
        Destroy(gameObject);
    }

    protected abstract void HandleMeshChange(GameObject mesh);
}
