/// <summary>
/// Guest tuning: move speed, profitability weighting, ticket give-up thresholds, queue-full pause
/// and entrance attempts.
/// </summary>
public interface IGuestSettings
{
    float MoveSpeed { get; }
    int MostProfitableCount { get; }
    float MostProfitableWeight { get; }
    float DefaultWeight { get; }
    float MinTicketsToGiveUp { get; }
    int InitialTicketsCount { get; }
    float PauseAfterQueueFullDuration { get; }
    int EntranceAttempts { get; }
}
