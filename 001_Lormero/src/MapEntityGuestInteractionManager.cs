/*
 * Abstract base for map entities that guests interact with. Subclasses supply the interaction
 * event, the positions, the availability flag and the Interact result.
 */
using System;
using UnityEngine;

public abstract class MapEntityGuestInteractionManager : IGuestInteractable
{
    public abstract event Action<IGuestInteractable, GuestInteractionResult> OnGuestInteracted;

    public abstract Vector3 InteractionPosition { get; }
    public abstract Vector3 FirstQueueSlotPosition { get; }
    public abstract bool IsAvailableToEnter { get; }

    public abstract GuestInteractionResult Interact(IGuestModel guest);
}
