using UnityEngine;

public class GuestReactionSettings : IGuestReactionSettings
{
    private static GuestReactionSettings instance;

    public static GuestReactionSettings Instance => instance ?? (instance = new GuestReactionSettings());

    public float HappyReactionChance => 0.3f;

    public float HappyReactionTriggerRatio => 0.5f;

    /// <summary>
    /// Same value as the property of that name in GuestSettings.
    /// </summary>
    public int RoundsInQueueToTriggerReaction => 1;

    public float NeutralReactionTriggerRatio => 0.5f;

    public float NeutralReactionChance => 0.05f;
}
