/*
 * Extends the map-level provider with workstation scope over the same boost list, so it inherits
 * the expiry sweep, clearing, and the activation and expiry events. Its queries count a boost when
 * it is Global, Local on the given map, or of another type on that map with a matching
 * WorkstationId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class WorkstationTimedBoostProvider : LocalTimedBoostProvider, IWorkstationTimedBoostProvider
{
    public WorkstationTimedBoostProvider(List<TimedBoostActivation> activeBoosts, ICoroutineRunner coroutineRunner) : base(activeBoosts, coroutineRunner)
    {
    }

    public bool IsAnyBoostActive(MapId map, WorkstationId id) => allBoosts.Any(x => BoostMatchesCriteria(x, map, id));
    
    /// <summary>
    /// Narrower than IsAnyBoostActive, because Global and Local boosts are ignored here.
    /// </summary>
    public bool IsAnyWorkstationBoostActive(MapId map, WorkstationId id) => allBoosts.Any(x => x.BoostType == TimedBoostType.Workstation && BoostMatchesCriteria(x, map, id));

    public float GetTotalMultiplier(MapId mapId, WorkstationId workstationId)
    {
        // Sums every matching multiplier and gives 1 when none match: Global 2 plus Workstation
        // 1.5 on this station gives 3.5.
        List<TimedBoostDuration> boostMultipliers = TimedBoostCalculator.CalculateAllBoosts(allBoosts.Where(x => BoostMatchesCriteria(x, mapId, workstationId)));
        return TimedBoostCalculator.GetGlobalMultiplier(boostMultipliers);
    }
    
    public TimeSpan GetMinimumDurationLeft(MapId mapId, WorkstationId workstationId)
    {
        
        if (allBoosts.Count > 0)
        {
            // Same minimum search as the map-level version, but with workstation matching; the
            // result is zero when nothing matches.
            TimeSpan duration = TimeSpan.MaxValue;
            bool hasFoundBoost = false;
            foreach (TimedBoostActivation boost in allBoosts)
            {
                if (!BoostMatchesCriteria(boost, mapId, workstationId)) continue;
                if (boost.TimeLeft < duration)
                {
                    hasFoundBoost = true;
                    duration = boost.TimeLeft;
                }
            }

            if (hasFoundBoost)
                return duration;
        }

        return TimeSpan.Zero;
    }
    
    public bool ActivateWorkstationBoost(string id, float multiplier, float duration, MapId mapId, WorkstationId workstationId)
    {
        // The criteria accept Global and same-map Local boosts, so an existing one with this id is
        // extended instead of a Workstation boost being added.
        TimedBoostActivation boost = allBoosts.FirstOrDefault(x => x.Id == id && BoostMatchesCriteria(x, mapId, workstationId));
        if (boost != null)
            boost.IncreaseDuration(duration);
        else
        {
            boost = new TimedBoostActivation(mapId, workstationId, TimedBoostType.Workstation, DateTime.UtcNow, multiplier, duration, id, false);
            allBoosts.Add(boost);
        }

        RaiseOnBoostActivated(boost);
        return true;
    }

    /// <summary>
    /// Separate from the base class's private two-argument check, which never matches Workstation
    /// boosts.
    /// </summary>
    bool BoostMatchesCriteria(TimedBoostActivation boost, MapId mapId, WorkstationId workstationId)
    {
        if (boost.BoostType == TimedBoostType.Global) return true;
        if (boost.MapId == mapId)
        {
            if (boost.BoostType == TimedBoostType.Local) return true;
            return boost.WorkstationId == workstationId;
        }
        return false;
        
    }
}
