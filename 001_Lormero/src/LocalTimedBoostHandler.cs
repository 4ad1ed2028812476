/*
 * Tracks which timed boosts from a shared provider apply to one map, and caches the total
 * multiplier and an active flag for that map. The constructor subscribes to the provider's
 * activation and expiry events, then seeds its set from the boosts the provider already holds.
 * Each event is filtered to this map and applied to the set. The cached values are then reread
 * from the provider before the event is passed on, and Dispose detaches from the provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero.Collections.Generic;

public class LocalTimedBoostHandler : ILocalTimedBoostHandler
{
    readonly ITimedBoostProvider provider;
    readonly MapId mapId;
    readonly HashSet<TimedBoostActivation> activeBoosts;
    public event Action<TimedBoostActivation> OnBoostActivated;
    public event Action<TimedBoostActivation> OnBoostExpired;
    
    public float TotalMultiplier { get; private set; }
    public TimeSpan MinimumDurationLeft => provider.GetMinimumDurationLeft(mapId);
    public bool AnyBoostActive { get; private set; }
    public ReadOnlySet<TimedBoostActivation> ActiveBoosts { get; }

    public LocalTimedBoostHandler(ITimedBoostProvider provider, MapId mapId)
    {
        this.provider = provider;
        this.mapId = mapId;
        provider.OnBoostActivated += OnBoostActivatedHandler;
        provider.OnBoostExpired += OnBoostExpiredHandler;
        // Boosts that existed before this handler was created never raise an activation event
        // here, so they are picked up once by filtering the provider's current list.
        activeBoosts = provider.ActiveBoosts.Where(IsAffectedByBoost).ToHashSet();
        ActiveBoosts = new ReadOnlySet<TimedBoostActivation>(activeBoosts);
        RefreshValues();
    }

    public bool ActivateGlobalBoost(string id, float multiplier, float duration) =>
        provider.ActivateGlobalBoost(id, multiplier, duration);

    public bool ActivateLocalBoost(string id, float multiplier, float duration) =>
        provider.ActivateLocalBoost(id, multiplier, duration, mapId);

    void OnBoostActivatedHandler(TimedBoostActivation boost)
    {
        if (!IsAffectedByBoost(boost)) return;
        activeBoosts.Add(boost);
        RefreshValues();
        // Subscribers run after RefreshValues, so they already see the new TotalMultiplier and
        // AnyBoostActive.
        OnBoostActivated?.Invoke(boost);
    }

    void OnBoostExpiredHandler(TimedBoostActivation boost)
    {
        if (!IsAffectedByBoost(boost)) return;
        activeBoosts.Remove(boost);
        RefreshValues();
        OnBoostExpired?.Invoke(boost);
    }

    void RefreshValues()
    {
        // Both values are queried from the provider for this map rather than derived from
        // activeBoosts.
        TotalMultiplier = provider.GetTotalMultiplier(mapId);
        AnyBoostActive = provider.IsAnyBoostActive(mapId);
    }
    
    bool IsAffectedByBoost(TimedBoostActivation boost)
    {
        // Global boosts apply to every map and Local ones only to a matching MapId; any other
        // boost type is ignored.
        if (boost.BoostType == TimedBoostType.Global) return true;
        if (boost.BoostType == TimedBoostType.Local && boost.MapId == mapId) return true;
        return false;
    }

    public void Dispose()
    {
        provider.OnBoostActivated -= OnBoostActivatedHandler;
        provider.OnBoostExpired -= OnBoostExpiredHandler;
        // After detaching, the multiplier is reset to the neutral 1 and no boost is reported as
        // active.
        TotalMultiplier = 1;
        AnyBoostActive = false;
    }
}
