/*
 * Something guests interact with, returning an interaction result and raising an event carrying
 * it, with entry positions and availability.
 */
using System;
using UnityEngine;

public interface IGuestInteractable
{
    event Action<IGuestInteractable, GuestInteractionResult> OnGuestInteracted;

    Vector3 InteractionPosition { get; }
    Vector3 FirstQueueSlotPosition { get; }
    bool IsAvailableToEnter { get; }
    GuestInteractionResult Interact(IGuestModel guest);
}
