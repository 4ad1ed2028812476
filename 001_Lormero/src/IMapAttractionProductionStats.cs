/// <summary>
/// Attraction production stats that add queue size, round duration, capacity and built state.
/// </summary>
public interface IMapAttractionProductionStats : IProductionStats {
    int CurrentQueueSize { get; }
    float RoundDuration { get; }
    int CurrentCapacity { get; }
    bool IsEntityBuilt { get; }
}
