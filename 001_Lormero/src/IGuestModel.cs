/*
 * Guest combining queue, map, movement and attraction roles, with its own position, state, id and
 * entrance retry flag. Initialize takes the starting state and position. Disposal is signalled
 * both without and with the guest itself, and reactions, state changes and seat changes each have
 * events.
 */
using System;
using UnityEngine;

public interface IGuestModel : IDisposable, IQueueableEntity, IMapEntity, IMoveableEntity, IAttractionEntity
{
    event Action OnDisposed;
    event Action<IGuestModel> OnDisposedSelf;
    event Action OnAttractionEnter;
    event Action OnAttractionLeft;
    event Action OnExitLineLeave;
    event Action<Vector3> OnPositionChange;
    event Action<GuestState> OnGuestStateChange;
    event Action<IGuestModel, GuestReaction> OnReaction;
    event Action<IGrandstandSeat> OnGrandstandSeatChange;
    new Vector3 Position { get; set; }
    GuestState State { get; }
    bool InsideAttraction { get; }
    int Id { get; }
    bool HasEntranceRetryAvailable { get; }
    void Initialize(GuestInitializeState state, Vector3 startingPosition);
}
