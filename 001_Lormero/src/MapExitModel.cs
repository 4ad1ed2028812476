/*
 * A map exit that guests can always enter and that has no queue. Interacting with it disposes the
 * guest, raises OnGuestInteracted and returns Exit.
 */
using System;
using UnityEngine;

public class MapExitModel : IGuestInteractable
{
    public Vector3 InteractionPosition { get; }
	/// <summary>
	/// Reading this always throws, so guest code must not ask the exit for a queue slot.
	/// </summary>
	public Vector3 FirstQueueSlotPosition
		=> throw new InvalidOperationException("Exit has no queue.");

	public bool IsAvailableToEnter => true;

	public event Action<IGuestInteractable, GuestInteractionResult> OnGuestInteracted;

	public MapExitModel(Vector3 interactionPosition) => InteractionPosition = interactionPosition;

	public GuestInteractionResult Interact(IGuestModel guest)
	{
		guest.Dispose();
		OnGuestInteracted?.Invoke(this, GuestInteractionResult.Exit);
		return GuestInteractionResult.Exit;
	}
}
