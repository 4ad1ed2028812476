/*
 * Tracks which boosts from a workstation-aware provider apply to one workstation on one map, and
 * caches its total multiplier and two activity flags. It subscribes to the provider's events and
 * seeds its set from the provider's current boosts. Each event is filtered, applied to the set,
 * and the cached values are reread before the event is raised again. Boosts can be started at
 * global, map or workstation scope through the forwarding Activate methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero.Collections.Generic;

public class WorkstationTimedBoostHandler : IWorkstationTimedBoostHandler
{
    readonly IWorkstationTimedBoostProvider provider;
    readonly MapId mapId;
    readonly WorkstationId workstationId;
    readonly HashSet<TimedBoostActivation> activeBoosts;
    public event Action<TimedBoostActivation> OnBoostActivated;
    public event Action<TimedBoostActivation> OnBoostExpired;

    public float TotalMultiplier { get; private set; }
    public TimeSpan MinimumDurationLeft => provider.GetMinimumDurationLeft(mapId, workstationId);
    public bool AnyBoostActive { get; private set; }
    public bool AnyWorkstationBoostActive { get; private set; }
    public ReadOnlySet<TimedBoostActivation> ActiveBoosts { get; }

    public WorkstationTimedBoostHandler(IWorkstationTimedBoostProvider provider, MapId mapId, WorkstationId workstationId)
    {
        this.provider = provider;
        this.mapId = mapId;
        this.workstationId = workstationId;
        provider.OnBoostActivated += OnBoostActivatedHandler;
        provider.OnBoostExpired += OnBoostExpiredHandler;
        // Existing boosts never raise an activation event for this handler, so they are filtered
        // in once here.
        activeBoosts = provider.ActiveBoosts.Where(IsAffectedByBoost).ToHashSet();
        ActiveBoosts = new ReadOnlySet<TimedBoostActivation>(activeBoosts);
        RefreshValues();
    }

    public bool ActivateGlobalBoost(string id, float multiplier, float duration) =>
        provider.ActivateGlobalBoost(id, multiplier, duration);

    public bool ActivateLocalBoost(string id, float multiplier, float duration) =>
        provider.ActivateLocalBoost(id, multiplier, duration, mapId);

    public bool ActivateWorkstationBoost(string id, float multiplier, float duration) =>
        provider.ActivateWorkstationBoost(id, multiplier, duration, mapId, workstationId);
    
    void OnBoostActivatedHandler(TimedBoostActivation boost)
    {
        if (!IsAffectedByBoost(boost)) return;
        activeBoosts.Add(boost);
        RefreshValues();
        // Raised after RefreshValues, so subscribers read the updated values.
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
        // All three values come from provider queries for this map and workstation, not from
        // activeBoosts. AnyWorkstationBoostActive counts only Workstation-type boosts.
        TotalMultiplier = provider.GetTotalMultiplier(mapId, workstationId);
        AnyBoostActive = provider.IsAnyBoostActive(mapId, workstationId);
        AnyWorkstationBoostActive = provider.IsAnyWorkstationBoostActive(mapId, workstationId);
    }
    
    bool IsAffectedByBoost(TimedBoostActivation boost)
    {
        if (boost.BoostType == TimedBoostType.Global) return true;
        // Global boosts apply everywhere. On the same map, Local boosts apply to every workstation
        // and other types only to an equal WorkstationId. For example, a Workstation boost for map
        // A, station 3 affects handler (A, 3) but not (A, 4) or (B, 3).
        if (boost.MapId == mapId)
        {
            if (boost.BoostType == TimedBoostType.Local) return true;
            return boost.WorkstationId == workstationId;
        }

        return false;
    }

    public void Dispose()
    {
        provider.OnBoostActivated -= OnBoostActivatedHandler;
        provider.OnBoostExpired -= OnBoostExpiredHandler;
        // After detaching, the multiplier is reset to the neutral 1 and AnyBoostActive is cleared.
        TotalMultiplier = 1;
        AnyBoostActive = false;
    }
}
