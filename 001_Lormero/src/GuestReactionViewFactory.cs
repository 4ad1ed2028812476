using Lormero.Utils;
using UnityEngine;

/// <summary>
/// Factory for GuestReactionView.
/// </summary>
public class GuestReactionViewFactory : IGuestReactionViewFactory
{
    private const string PATH = "GuestReactionView";
    private const string POOL = "GuestReactionViewPool";

    private readonly ObjectPool guestPool;
    private readonly GuestReactionView prefab;

    /// <summary>
    /// Constructs the factory.
    /// </summary>
    public GuestReactionViewFactory()
    {
        prefab = Resources.Load<GuestReactionView>(PATH);
        // Pooled under its own pool name instead of the resource path; the pool starts empty.
        guestPool = ObjectPoolManager.Instance.GetOrCreatePool(POOL, prefab, 0);
    }

    /// <summary>
    /// Creates a guest reaction from <see cref="ObjectPool" />.
    /// </summary>
    public GuestReactionView Create()
    {
        return guestPool.GetElement<GuestReactionView>();
    }
}
