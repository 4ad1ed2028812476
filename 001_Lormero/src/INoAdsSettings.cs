/*
 * Settings for the no-ads offer: a cooldown multiplier and thresholds for watched and dismissed
 * ads, with an update event.
 */
using System;

public interface INoAdsSettings {
    event Action OnUpdate;

    float CooldownMultiplier { get; }
    int AdsWatchedToEnable { get; }
    int AdsDismissesToEnable { get; }
    int AdsWatchedTrigger { get; }
    int AdsDismissesToEnableBadge { get; }
}
