/*
 * Builds guest models, each with its own data, mover and map-walking behaviour. They draw on
 * shared singletons, the map's ground bounds and one shared move-speed boost handler. The ground
 * bounds are measured once, in the constructor, from every child renderer.
 */
using System.Linq;
using Guests.AI;
using UnityEngine;

public class GuestModelFactory : IGuestModelFactory
{
    /// <summary>
    /// Static, so ids keep rising across all factory instances, starting at 0.
    /// </summary>
    private static int currentGuestId;
    private readonly Bounds groundBounds;
    private readonly LocalTimedBoostHandler guestMovespeedBoost;

    public GuestModelFactory(Transform mapBoundsContainer, LocalTimedBoostHandler guestMovespeedBoost)
    {
        if (mapBoundsContainer == null)
        {
            // With no container the bounds stay default, which is zero size at the origin.
            groundBounds = default;
        }
        else
        {
            groundBounds = BoundsUtils.GetAggregatedBounds(mapBoundsContainer.GetComponentsInChildren<Renderer>().Select(x => x.bounds));
        }

        this.guestMovespeedBoost = guestMovespeedBoost;

    }

    public IGuestModel Create(MapEntities mapEntities)
    {
        GuestData guestData = new GuestData(GuestSettings.Instance, GuestReactionSettings.Instance);
        return new GuestModel(currentGuestId++, guestData, new GuestMover(guestData.MoveSpeed, GameContext.Current.CoroutineRunner, TimeProvider.Instance, guestMovespeedBoost),
            new MapCycleBehaviour(mapEntities, groundBounds, GuestSettings.Instance, PixoNavMesh.Instance, new PixoNavMeshPath(), RandomProvider.Instance),
            RandomProvider.Instance);
    }
}
