/*
 * Holds the remotely configured timings and multipliers for city boosts as an immutable object
 * that Json.NET fills in. Opt-in serialization limits the JSON to the [JsonProperty] members.
 * Their get-only values are set through the marked constructor, and Equals compares every value so
 * two loaded configurations can be told apart.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class CityBoostSettings : ICityBoostSettings, IRemoteConfigurable<CityBoostSettings>, IEquatable<CityBoostSettings>
{
    /// <summary>
    /// The accessors discard every handler, so subscribing satisfies the interface but no
    /// subscriber is ever called back.
    /// </summary>
    public event Action OnUpdate
    {
        add { }
        remove { }
    } 
    
    [JsonProperty]
    public float StartingCooldown { get; }
    
    [JsonProperty]
    public float AutoDismiss { get; }
    
    [JsonProperty]
    public float DismissCooldown { get; }
    
    [JsonProperty]
    public float AcceptCooldown { get; }
    
    [JsonProperty]
    public float SpeedMultiplier { get; }

    [JsonProperty]
    public float SpeedDuration { get; }
    
    [JsonProperty]
    public float SpawnMultiplier { get; }

    [JsonProperty]
    public float SpawnDuration { get; }
    
    [JsonProperty]
    public float TransportInterval { get; }

    [JsonProperty]
    public int FreeAmount { get; }

    /// <summary>
    /// Json.NET matches these parameters to the JSON properties by name, ignoring case. This is the
    /// only way the get-only properties receive values.
    /// </summary>
    [JsonConstructor]
    public CityBoostSettings(float startingCooldown, float autoDismiss, float dismissCooldown, float acceptCooldown,
        float speedMultiplier,
        float speedDuration, float spawnMultiplier, float spawnDuration, float transportInterval, int freeAmount)
    {
        StartingCooldown = startingCooldown;
        AutoDismiss = autoDismiss;
        DismissCooldown = dismissCooldown;
        AcceptCooldown = acceptCooldown;
        SpeedMultiplier = speedMultiplier;
        SpeedDuration = speedDuration;
        SpawnMultiplier = spawnMultiplier;
        SpawnDuration = spawnDuration;
        TransportInterval = transportInterval;
        FreeAmount = freeAmount;
    }

    /// <summary>
    /// Floats are compared with exact ==, so values that differ only by rounding count as
    /// different; a null argument returns false.
    /// </summary>
    public bool Equals(CityBoostSettings other)
    {
        return other != null && StartingCooldown == other.StartingCooldown && AutoDismiss == other.AutoDismiss && DismissCooldown == other.DismissCooldown &&
            AcceptCooldown == other.AcceptCooldown && SpeedMultiplier == other.SpeedMultiplier && SpeedDuration == other.SpeedDuration && SpawnMultiplier == other.SpawnMultiplier &&
            SpawnDuration == other.SpawnDuration && TransportInterval == other.TransportInterval &&
            FreeAmount == other.FreeAmount;
    }
}
