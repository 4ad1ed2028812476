/// <summary>
/// Exposes the guest spawn tuning values from static Settings constants through
/// IGuestSpawnSettings, reading them on each property access; one shared object is held in
/// Instance.
/// </summary>
public class GuestSpawnSettings : IGuestSpawnSettings
{
    private static GuestSpawnSettings instance;

    public float MapCapacityPercentage => Settings.GuestsSettings.SpawnSettings.MAP_CAPACITY_PERCENTAGE;
    public float AttractionCapacityPercentage => Settings.GuestsSettings.SpawnSettings.ATTRACTION_CAPACITY_PERCENTAGE;
    public int MinGuestsPerEntranceQueue => Settings.GuestsSettings.SpawnSettings.MIN_GUESTS_PER_ENTRANCE_QUEUE;
    public int MaxGuestsPerEntranceQueue => Settings.GuestsSettings.SpawnSettings.MAX_GUESTS_PER_ENTRANCE_QUEUE;
    public static GuestSpawnSettings Instance = instance ?? (instance = new GuestSpawnSettings());
}
