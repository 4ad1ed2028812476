/*
 * City boost ad placement. Its reward starts a local speed boost under a fixed id, and derived
 * properties turn the settings into a boost duration and per-transport guest counts.
 */
using System;
using Lormero.Ads.Core;
using UnityEngine;

public class CityBoostModel : BaseAdPlacementModel
{
    public float TimeModifier => settings.SpeedDuration;
    /// <summary>
    /// The longer of the speed phase and the spawn phase.
    /// </summary>
    public float Duration => Mathf.Max(settings.SpeedDuration, settings.SpawnDuration);
    /// <summary>
    /// The boost counts as active while the handler reports any time left.
    /// </summary>
    public TimeSpan DurationLeft => roundTimeModifier.MinimumDurationLeft;
    public bool IsActive => DurationLeft > TimeSpan.Zero;
    public override AdSource Id => AdSource.CityBoost;
    /// <summary>
    /// Extra guests per transport: at 60 guests per minute, a 10 second interval and multiplier 3,
    /// 60/60*10*(3-1) gives 20.
    /// </summary>
    public int GuestsPerTransport => Mathf.CeilToInt(guestSpawnRate.GuestRatePerMinute / 60 * settings.TransportInterval * (settings.SpawnMultiplier - 1));
    /// <summary>
    /// With SpawnDuration 30 and TransportInterval 10, this gives 3 transports.
    /// </summary>
    public int TransportCount => Mathf.CeilToInt(settings.SpawnDuration / settings.TransportInterval);
    public float GuestTransportInterval => settings.TransportInterval;
    public float SpeedMultiplier => settings.SpeedMultiplier;
    public float GuestMultiplier => settings.SpawnMultiplier;

    private readonly ICityBoostSettings settings;
    private readonly ILocalTimedBoostHandler roundTimeModifier;
    private readonly IGuestRate guestSpawnRate;
    private const string BOOST_ID = "CityBoost";

    public CityBoostModel(AdPlacementsData data, INoAdsModel noAdsModel, IAnalytics analytics, IAdManager adManager, ICityBoostSettings settings,
        ICoroutineRunner runner, ILocalTimedBoostHandler roundTimeModifier, IGuestRate guestSpawnRate)
        : base(data, noAdsModel, analytics, adManager, settings, runner)
    {
        this.settings = settings;
        this.roundTimeModifier = roundTimeModifier;
        this.guestSpawnRate = guestSpawnRate;
    }

    protected override void GrantReward()
    {
        // The boost starts before the base grant records the use.
        roundTimeModifier.ActivateLocalBoost(BOOST_ID, settings.SpeedMultiplier, settings.SpeedDuration);

        base.GrantReward();
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
