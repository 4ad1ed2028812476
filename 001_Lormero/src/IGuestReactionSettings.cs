/// <summary>
/// Happy and neutral reaction triggers: ratios, chances and queue rounds before reacting.
/// </summary>
public interface IGuestReactionSettings
{
    float HappyReactionTriggerRatio { get; }
    float HappyReactionChance { get; }
    int RoundsInQueueToTriggerReaction { get; }
    float NeutralReactionTriggerRatio { get; }
    float NeutralReactionChance { get; }
}
