/// <summary>
/// Guest spawn limits as capacity percentages and per-queue guest bounds.
/// </summary>
public interface IGuestSpawnSettings
{
    float MapCapacityPercentage { get; }
    float AttractionCapacityPercentage { get; }
    int MinGuestsPerEntranceQueue { get; }
    int MaxGuestsPerEntranceQueue { get; }
}
