/// <summary>
/// Ad placement settings adding speed and spawn multipliers with durations, and a transport
/// interval.
/// </summary>
public interface ICityBoostSettings : IAdPlacementSettings, ICyclicOfferSettings
{
    float SpeedMultiplier { get; }
    float SpeedDuration { get; }
    float SpawnMultiplier { get; }
    float SpawnDuration { get; }
    float TransportInterval { get; }
}
