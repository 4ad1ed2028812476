/// <summary>
/// Entrance production stats that add queue size, round duration and current round time.
/// </summary>
public interface IMapEntranceProductionStats : IProductionStats {
    int CurrentQueueSize { get; }
    float RoundDuration { get; }
    float CurrentRoundTime { get; }
}
