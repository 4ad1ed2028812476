/*
 * Loads the guest mesh prefabs listed by a ResourcesMapper asynchronously and makes one object
 * pool per prefab. Create attaches a mesh from a randomly chosen pool to a GuestView. Views
 * requested before any pool exists are queued and served when the outstanding loads reach zero.
 * Without Initialize, no pool is ever made and Create only queues.
 */
using Lormero.Utils;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Factory for the actual meshes.
/// </summary>
public class GuestViewMeshFactory
{
    private const string GUEST_MAPPER = "Guests/GuestMapper";

    private readonly List<ObjectPool> availableGuests = new List<ObjectPool>();
    private readonly List<GuestView> pendingGuests = new List<GuestView>();
    /// <summary>
    /// The number of asset loads not yet completed. Queued views are flushed only when it drops
    /// back to zero.
    /// </summary>
    private int pendingOperations = 0;

    /// <summary>
    /// Initializes the meshes, which will save time for when they're created.
    /// </summary>
    public void Initialize()
    {
        var mapper = Resources.Load<ResourcesMapper>(GUEST_MAPPER);
        var assets = mapper.GetAssetPaths();

        foreach (var asset in assets)
        {
            pendingOperations++;
            var operation = Resources.LoadAsync<BasicPoolableObject>(asset);
            operation.completed += HandleCompletion;
        }
    }

    private void HandleCompletion(AsyncOperation op)
    {
        op.completed -= HandleCompletion;
        var prefab = (BasicPoolableObject)((ResourceRequest)op).asset;

        pendingOperations--;
        OnGuestLoaded(prefab);
    }

    private void OnGuestLoaded(BasicPoolableObject guest)
    {
        // Pools are keyed by the prefab's name, so prefabs with the same name share one pool.
        var pool = ObjectPoolManager.Instance.GetOrCreatePool(guest.name, guest, 0);
        availableGuests.Add(pool);

        // Once the first pool exists, Create stops queueing. Views requested while other loads are
        // still running draw only from the pools loaded so far.
        if (pendingOperations == 0)
        {
            CreatePendingGuests();
        }
    }

    private void CreatePendingGuests()
    {
        foreach (var guest in pendingGuests)
        {
            Create(guest);
        }

        // Cleared after the loop so that each queued view gets exactly one mesh.
        pendingGuests.Clear();
    }

    /// <summary>
    /// Generates a mesh on the container.
    /// </summary>
    /// <param name="view">The container</param>
    public void Create(GuestView view)
    {
        if (availableGuests.Count == 0)
        {
            pendingGuests.Add(view);
            return;
        }

        CreateMesh(view);
    }

    private void CreateMesh(GuestView view)
    {
        var randomPool = availableGuests.Random();
        var guest = randomPool.GetElement();

        // Passing false keeps the mesh's local position and rotation, so it sits relative to the
        // guest view.
        guest.transform.SetParent(view.transform, false);
        guest.SetActive(true);

        view.SetMesh(guest);
    }
}
