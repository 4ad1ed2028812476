using UnityEngine;

public class GuestSettings : IGuestSettings
{
    private static GuestSettings _instance;

    public static GuestSettings Instance => _instance ?? (_instance = new GuestSettings());

    public float MoveSpeed => 8;
    public int MostProfitableCount => 2;
    /// <summary>
    /// Twice DefaultWeight: each of the MostProfitableCount top attractions weighs 2.0 against 1.0
    /// for the rest.
    /// </summary>
    public float MostProfitableWeight => 2.0f;
    public float DefaultWeight => 1.0f;
    public float MinTicketsToGiveUp => 2.0f;
    public int InitialTicketsCount => 5;
    public int RoundsInQueueToTriggerReaction => 1;
    public float PauseAfterQueueFullDuration => 4.0f;
    public int EntranceAttempts => 1;
}
