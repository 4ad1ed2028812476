using Lormero.RemoteConfig;

/// <summary>
/// Exposes the idle reward settings as IIdleRewardSettings, using the shared Instance.
/// </summary>
public class RemoteIdleRewardSettings : RemoteConfigSettings<IdleRewardSettings>, IIdleRewardSettings
{
    public static RemoteIdleRewardSettings Instance { get; } = new RemoteIdleRewardSettings();

    /// <summary>
    /// MinResumeTime and RewardRatio come from fixed constants, not from Value; CurrencyCost and
    /// CurrencyMultiplier map to HardPrice and HardMultiplier.
    /// </summary>
    public float MinResumeTime => Settings.IdleRewardSettings.MINIMUM_RESUME_TIME;
    public float MinOfflineTime => Value.MinOfflineTime;
    public float MaxOfflineTime => Value.MaxOfflineTime;
    public float RewardRatio => Settings.IdleRewardSettings.IDLE_REWARD_RATIO;
    public int CurrencyCost => Value.HardPrice;
    public float CurrencyMultiplier => Value.HardMultiplier;
    public float AdMultiplier => Value.AdMultiplier;
}
