/*
 * Contract for a guest's movement logic: it exposes the current destination, the path there and
 * read-only data, raises OnPathUpdate for path changes, and answers position queries on the map.
 */
using System;
using UnityEngine;

namespace Guests.AI
{
    public interface IAIBehaviour
    {
        event Action OnPathUpdate;

        IGuestInteractable Destination { get; }
        GuestPath PathToDestination { get; }
        IReadOnlyAIData Data { get; }

        /// <summary>
        /// The result defaults to Success when omitted.
        /// </summary>
        void OnDestinationReached(GuestInteractionResult result = GuestInteractionResult.Success);
        void Initialize(GuestInitializeState state);
        void ContinuePartialPath();
        void SetEntity(IMoveableEntity entity);
        GuestPath GetPathTo(Vector3 position);
        /// <summary>
        /// Exceptionally for this only, these 2 functions return LOCAL positions.
        /// </summary>
        Vector3 GetRandomMapPosition();
        Vector3 GetValidPosition(Vector3 position);
        void RetryEnterMap();
    }
}
