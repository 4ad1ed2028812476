/*
 * Adapts the guest reaction values in Settings.GuestsSettings.ReactionSettings to
 * IGuestReactionSettings, reading each one again on every property access.
 */
using UnityEngine;

public class GuestReactionSettings : IGuestReactionSettings
{
    private static GuestReactionSettings instance;

    /// <summary>
    /// Created on the first read of Instance; later reads return that same object.
    /// </summary>
    public static GuestReactionSettings Instance => instance ?? (instance = new GuestReactionSettings());

    public float HappyReactionChance => Settings.GuestsSettings.ReactionSettings.HAPPY_REACTION_CHANCE;

    public float HappyReactionTriggerRatio => Settings.GuestsSettings.ReactionSettings.HAPPY_REACTION_TRIGGER_TICKETS_RATIO;

    /// <summary>
    /// Fixed at 1 instead of being read from Settings.
    /// </summary>
    public int RoundsInQueueToTriggerReaction => 1;

    public float NeutralReactionTriggerRatio => Settings.GuestsSettings.ReactionSettings.NEUTRAL_REACTION_TRIGGER_RATIO;

    public float NeutralReactionChance => Settings.GuestsSettings.ReactionSettings.NEUTRAL_REACTION_CHANCE;
}
