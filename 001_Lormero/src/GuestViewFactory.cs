using Lormero.Utils;
using UnityEngine;

/// <summary>
/// Factory for GuestViews.
/// </summary>
public class GuestViewFactory
{
    private const string VIEW_NAME = "GuestView";

    public readonly GameObject GuestContainer;

    private readonly GuestViewMeshFactory meshFactory;
    private readonly ObjectPool guestPool;

    /// <summary>
    /// Constructs the factory.
    /// </summary>
    public GuestViewFactory()
    {
        meshFactory = new GuestViewMeshFactory();

        var prefab = Resources.Load<GuestView>(VIEW_NAME);
        // The pool starts empty (size 0) and grows as guests are requested.
        guestPool = ObjectPoolManager.Instance.GetOrCreatePool(VIEW_NAME, prefab, 0);

        // Note that you can't do this class as a MonoBehaviour (which would have
        // been easier) because the prefabs need gameObject.SetActive(true) to spawn.
        // If the parent is inactive, the child can't be active :(
        GuestContainer = new GameObject("GuestContainer");
        // The container survives scene loads so pooled guests parented to it are not destroyed
        // with the scene.
        Object.DontDestroyOnLoad(GuestContainer);
    }

    /// <summary>
    /// Initializes the guest for production.
    /// If you don't use this, the game will lag when you
    /// create a guest due to having to load meshes,
    /// and perhaps pop-in while waiting on them.
    /// </summary>
    public void Initialize()
    {
        meshFactory.Initialize();
    }

    /// <summary>
    /// Creates a guest from the pool.
    /// </summary>
    /// <returns>The guest view (that's empty)</returns>
    public GuestView Create()
    {
        // The view returns before its mesh exists if the mesh prefabs are still loading; the mesh
        // is attached later through SetMesh.
        var view = guestPool.GetElement<GuestView>();
        view.transform.SetParent(GuestContainer.transform);

        // Must run after parenting so the mesh is created under a view already in the container.
        meshFactory.Create(view);
        return view;
    }
}
