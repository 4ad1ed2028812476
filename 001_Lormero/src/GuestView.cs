using Lormero.Utils;
using System;
using UnityEngine;

/// <summary>
/// The View for a guest.
/// </summary>
public class GuestView : PoolableObject, ICoroutineRunner, IDisposable
{
    /// <summary>
    /// Holds the pooled mesh child; it is despawned with this view and cleared, so it is null while
    /// the view sits in the pool.
    /// </summary>
    private PoolableObject mesh;

    /// <summary>
    /// Raised after every mesh swap so listeners can re-read Animation from the new mesh.
    /// </summary>
    public event Action OnMeshUpdate;

    /// <summary>
    /// The unique ID of this guest.
    /// </summary>
    public int Id { get; private set; }

    /// <summary>
    /// The animation on the wrapped mesh.
    /// </summary>
    public Animation Animation { get; private set; }

    /// <summary>
    /// Sets the identifier for the view.
    /// </summary>
    /// <param name="id">The ID of the guest</param>
    public void Setup(int id)
    {
        Id = id;
        name = $"GuestView {id}";
    }

    /// <summary>
    /// Sets the mesh from the factory.
    /// </summary>
    /// <param name="mesh">The mesh to set</param>
    public void SetMesh(PoolableObject mesh)
    {
        this.mesh = mesh;
        // Animation always comes from the current mesh and is null if that mesh has no Animation
        // component.
        Animation = mesh.GetComponent<Animation>();
        OnMeshUpdate?.Invoke();
    }

    /// <summary>
    /// Disposes resources on the guest.
    /// </summary>
    public void Dispose()
    {
        Despawn();
    }

    /// <summary>
    /// Invoked when the guest is returned to the object pool.
    /// </summary>
    protected override void OnDespawn()
    {
        // The mesh goes back to its own pool before the view is pooled; a view despawned before it
        // ever got a mesh has nothing to return.
        if (mesh != null)
        {
            mesh.Despawn();
        }
        mesh = null;
    }

    /// <summary>
    /// Invoked when the object is removed from the object pool.
    /// </summary>
    protected override void OnSpawn()
    {
        gameObject.SetActive(true);
    }
}
