/*
 * Entrance queue that adds booked but not yet arrived guests to Count, so queue choice and
 * HasSlots treat reserved slots as taken.
 */
using UnityEngine;

public class EntranceQueueModel : QueueModel<IGuestModel>, IEntranceQueueModel
{
    private int bookedCount;

    public override int Count => base.Count + bookedCount;

    public bool IsBuilt { get; set; }

    public Transform TimerPivot { get; set; }

    public EntranceQueueModel(int entityRadius) : base(entityRadius) { }

    public void BookSlot()
    {
        bookedCount++;
    }

    public void UnbookSlot()
    {
        bookedCount--;
    }

    public override bool Enqueue(IGuestModel entity, bool forceDestinationReached = false)
    {
        if (base.Enqueue(entity, forceDestinationReached))
        {
            // A successful enqueue turns one booking into an entry and leaves Count unchanged: 2
            // queued plus 1 booked is 3 before and 3 queued plus 0 booked after.
            UnbookSlot();
            return true;
        }

        return false;
    }

    public override void Dispose()
    {
        base.Dispose();
        bookedCount = 0;
    }
}
