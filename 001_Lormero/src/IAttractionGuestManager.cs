/*
 * Guest handling for an attraction: an entrance queue, an exit line, enqueuing with a bool result,
 * consuming guests by capacity and releasing them.
 */
using System;

public interface IAttractionGuestManager
{
    IQueueModel<IGuestModel> Queue { get; }
    ExitLineModel ExitLine { get; }
    event Action OnGuestReceived;
    event Action OnGuestDestinationReached;
    bool EnqueueGuest(IGuestModel guest);
    void ConsumeGuests(int attractionCapacity);
    void ReleaseGuests();
}
