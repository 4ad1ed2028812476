public class GuestSpawnSettings : IGuestSpawnSettings
{
    private static GuestSpawnSettings instance;

    /// <summary>
    /// 1.5 means the map fill spawns half again the combined attraction capacity.
    /// </summary>
    public float MapCapacityPercentage => 1.5f;
    public float AttractionCapacityPercentage => 1f;
    public int MinGuestsPerEntranceQueue => 3;
    public int MaxGuestsPerEntranceQueue => 5;
    /// <summary>
    /// A static field initializer, evaluated once when the type loads.
    /// </summary>
    public static GuestSpawnSettings Instance = instance ?? (instance = new GuestSpawnSettings());
}
