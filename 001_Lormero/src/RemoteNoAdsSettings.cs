/*
 * Exposes the no-ads settings as INoAdsSettings: a cooldown multiplier and counts of watched and
 * dismissed ads, all read from Value at every access.
 */
using Lormero.RemoteConfig;

public class RemoteNoAdsSettings : RemoteConfigSettings<NoAdsSettings>, INoAdsSettings
{
    public static RemoteNoAdsSettings Instance { get; } = new RemoteNoAdsSettings();

    public float CooldownMultiplier => Value.CooldownMultiplier;
    public int AdsWatchedToEnable => Value.AdsWatchedToEnable;
    public int AdsDismissesToEnable => Value.AdsDismissesToEnable;
    public int AdsWatchedTrigger => Value.AdsWatchedTrigger;
    public int AdsDismissesToEnableBadge => Value.AdsDismissesToEnableBadge;
}
