/// <summary>
/// Outcomes a guest interaction can report, from failures through roaming to exit.
/// </summary>
public enum GuestInteractionResult
{
    Failed,
    FailedEntrance,
    Success,
    FailedMaxed,
    Roam,
    QueueFullMovement,
    Exit,
    ReverseEntranceMovement,
}
