/// <summary>
/// Copies a guest's speed, queue pause, ticket and entrance numbers from settings when created, so
/// later settings changes don't reach existing guests. Only EntranceAttempts changes afterwards.
/// </summary>
public class GuestData
{
    public readonly IGuestReactionSettings ReactionSettings;
    public readonly float MoveSpeed;
    public readonly float PauseAfterQueueFullDuration;
    public readonly int InitialTicketsCount;
    public int EntranceAttempts { get; set; }

    public GuestData(IGuestSettings settings, IGuestReactionSettings reactionSettings)
    {
        MoveSpeed = settings.MoveSpeed;
        PauseAfterQueueFullDuration = settings.PauseAfterQueueFullDuration;
        InitialTicketsCount = settings.InitialTicketsCount;
        ReactionSettings = reactionSettings;
        EntranceAttempts = settings.EntranceAttempts;
    }
}
