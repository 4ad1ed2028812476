/*
 * Adapts an attraction to the guest-interaction contract. An interacting guest is handed to the
 * attraction's guest manager for queueing, and the outcome is both raised through
 * OnGuestInteracted and returned. Positions and availability are read from that manager's queue
 * and from the attraction model.
 */
using UnityEngine;

public class AttractionGuestInteractionManager : MapEntityGuestInteractionManager
{
    public readonly IMapAttractionModel AttractionModel;
    private readonly IQueueModel<IGuestModel> queue;
    private readonly IAttractionGuestManager guestManager;

    public override event System.Action<IGuestInteractable, GuestInteractionResult> OnGuestInteracted;

    public override Vector3 InteractionPosition => queue.EntrancePosition;

    /// <summary>
    /// The queue's exit side is reported as the first slot, while arriving guests head for
    /// InteractionPosition, the queue's entrance.
    /// </summary>
    public override Vector3 FirstQueueSlotPosition => queue.ExitPosition;

    public override bool IsAvailableToEnter => AttractionModel.IsEntityBuilt && queue.PathValid;

    public AttractionGuestInteractionManager(IMapAttractionModel attractionModel, IAttractionGuestManager guestManager)
    {
        AttractionModel = attractionModel;
        this.guestManager = guestManager;
        queue = guestManager.Queue;
    }

    public override GuestInteractionResult Interact(IGuestModel guest)
    {
        if (guestManager.EnqueueGuest(guest))
        {
            OnGuestInteracted?.Invoke(this, GuestInteractionResult.Success);
            return GuestInteractionResult.Success;
        }

        // A refused enqueue counts as FailedMaxed only while the attraction reports its maximum
        // queue level; any other refusal is a plain Failed.
        if (AttractionModel.IsMaxQueueLevel)
        {
            OnGuestInteracted?.Invoke(this, GuestInteractionResult.FailedMaxed);
            return GuestInteractionResult.FailedMaxed;
        }

        OnGuestInteracted?.Invoke(this, GuestInteractionResult.Failed);
        return GuestInteractionResult.Failed;
    }
}
