using Lormero.RemoteConfig;

/// <summary>
/// Exposes the city boost values as ICityBoostSettings: the cooldowns, the auto-dismiss time, the
/// free amount, and the multiplier and duration of both the speed boost and the spawn boost. Each
/// property reads Value at every access and keeps no copy.
/// </summary>
public class RemoteCityBoostSettings : RemoteConfigSettings<CityBoostSettings>, ICityBoostSettings
{
    public static RemoteCityBoostSettings Instance { get; } = new RemoteCityBoostSettings();

    public float StartingCooldown => Value.StartingCooldown;
    public float AutoDismiss => Value.AutoDismiss;
    public float DismissCooldown => Value.DismissCooldown;
    public float AcceptCooldown => Value.AcceptCooldown;
    public int FreeAmount => Value.FreeAmount;
    public float SpeedMultiplier => Value.SpeedMultiplier;
    public float SpeedDuration => Value.SpeedDuration;
    public float SpawnMultiplier => Value.SpawnMultiplier;
    public float SpawnDuration => Value.SpawnDuration;
    public float TransportInterval => Value.TransportInterval;
}
