/// <summary>
/// Guest spawning settings for a map entrance, giving the burst size and burst frequency.
/// </summary>
public interface IMapEntranceSettings {
    int GuestSpawnBurstSize { get; }
    float GuestSpawnBurstFrequency { get; }
}
