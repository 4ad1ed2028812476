/*
 * Gives the daily hard currency reward amount and the bonus ad switch from Value, using the shared
 * Instance.
 */
using Lormero.RemoteConfig;

public class RemoteDailyRewardSettings : RemoteConfigSettings<DailyRewardSettings>, IDailyRewardSettings
{
    public static RemoteDailyRewardSettings Instance { get; } = new RemoteDailyRewardSettings();

    public int DailyRewardHardCurrencyAmount => Value.DailyRewardHardCurrencyAmount;
    public bool EnableBonusAd => Value.EnableBonusAd;
}
