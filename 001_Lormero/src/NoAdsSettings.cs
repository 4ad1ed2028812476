/*
 * Holds the remote-configured thresholds for the no-ads offer: the cooldown multiplier for owners,
 * the watch and dismiss counts for the first popup, the watch interval for repeat popups, and the
 * dismiss count that unlocks the badge.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class NoAdsSettings : INoAdsSettings, IRemoteConfigurable<NoAdsSettings>, IEquatable<NoAdsSettings>
{
    public event Action OnUpdate
    {
        // The empty accessors keep no handlers, so OnUpdate is never raised from here.
        add { }
        remove { }
    }

    [JsonProperty] public float CooldownMultiplier { get; }
    [JsonProperty] public int AdsWatchedToEnable { get; }
    [JsonProperty] public int AdsDismissesToEnable { get; }
    [JsonProperty] public int AdsWatchedTrigger { get; }
    [JsonProperty] public int AdsDismissesToEnableBadge { get; }

    public NoAdsSettings(float cooldownMultiplier, int adsWatchedToEnable, int adsDismissesToEnable,
        int adsWatchedTrigger, int adsDismissesToEnableBadge)
    {
        CooldownMultiplier = cooldownMultiplier;
        AdsWatchedToEnable = adsWatchedToEnable;
        AdsDismissesToEnable = adsDismissesToEnable;
        AdsWatchedTrigger = adsWatchedTrigger;
        AdsDismissesToEnableBadge = adsDismissesToEnableBadge;
    }

    public bool Equals(NoAdsSettings other)
    {
        // The floats are compared exactly with ==, so values that differ only by rounding count as
        // unequal.
        return other != null && CooldownMultiplier == other.CooldownMultiplier &&
               AdsWatchedToEnable == other.AdsWatchedToEnable &&
               AdsDismissesToEnable == other.AdsDismissesToEnable && AdsWatchedTrigger == other.AdsWatchedTrigger &&
               AdsDismissesToEnableBadge == other.AdsDismissesToEnableBadge;
    }
}
