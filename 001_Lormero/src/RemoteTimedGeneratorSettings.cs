using Lormero.RemoteConfig;

/// <summary>
/// Exposes the timed generator settings as ITimedGeneratorSettings: the reload chance and the min
/// and max bounds for both cooldown and reward amount, all read from Value.
/// </summary>
public class RemoteTimedGeneratorSettings : RemoteConfigSettings<TimedGeneratorSettings>, ITimedGeneratorSettings
{
    public static RemoteTimedGeneratorSettings Instance { get; } = new RemoteTimedGeneratorSettings();

    public float ChanceToReloadInteractable => Value.ChanceToReloadInteractable;
    public float CooldownMin => Value.CooldownMin;
    public float CooldownMax => Value.CooldownMax;
    public int AmountToRewardMin => Value.AmountToRewardMin;
    public int AmountToRewardMax => Value.AmountToRewardMax;
}
