/// <summary>
/// Seven guest initialization states covering entrances, attractions, their queues, a random
/// location and the tutorial.
/// </summary>
public enum GuestInitializeState
{
    Entrance,
    EntranceExpress,
    Attraction,
    QueueEntrance,
    QueueAttraction,
    RandomLocation,
    Tutorial
}
