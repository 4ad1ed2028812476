/*
 * Adapts guest tuning values from Settings.GuestsSettings (move speed, choice weights, ticket
 * counts, queue pause, entrance attempts) to IGuestSettings, reading each on every property access
 * through one shared instance created on first use.
 */
using UnityEngine;

public class GuestSettings : IGuestSettings
{
    private static GuestSettings _instance;

    public static GuestSettings Instance => _instance ?? (_instance = new GuestSettings());

    public float MoveSpeed => Settings.GuestsSettings.MOVE_SPEED;
    public int MostProfitableCount => Settings.GuestsSettings.MOST_PROFITABLE_COUNT;
    public float MostProfitableWeight => Settings.GuestsSettings.MOST_PROFITABLE_WEIGHT;
    public float DefaultWeight => Settings.GuestsSettings.DEFAULT_WEIGHT;
    public float MinTicketsToGiveUp => Settings.GuestsSettings.MIN_TICKETS_TO_GIVE_UP;
    public int InitialTicketsCount => Settings.GuestsSettings.INITIAL_TICKETS_COUNT;
    /// <summary>
    /// Fixed at 1 rather than read from Settings, the same value GuestReactionSettings returns.
    /// </summary>
    public int RoundsInQueueToTriggerReaction => 1;
    public float PauseAfterQueueFullDuration => Settings.GuestsSettings.QUEUE_FULL_PAUSE_TIME;
    public int EntranceAttempts => Settings.GuestsSettings.ENTRANCE_ATTEMPTS;
}
