/*
 * Owns a list of timed boost activations and answers per-map queries over it, where Global boosts
 * count for every map and Local boosts only for their own map. Boosts are added or extended by the
 * Activate methods. They are removed by the Clear methods or by a coroutine sweep that drops those
 * whose time has run out. Each change raises OnBoostActivated or OnBoostExpired so handlers can
 * refresh their cached values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LocalTimedBoostProvider : ITimedBoostProvider
{
    /// <summary>
    /// Stores the caller's list itself rather than a copy, so every add and remove here also
    /// changes that list, such as the saved data list it came from.
    /// </summary>
    protected readonly List<TimedBoostActivation> allBoosts;
    public event Action<TimedBoostActivation> OnBoostExpired;
    public event Action<TimedBoostActivation> OnBoostActivated;
    IReadOnlyList<TimedBoostActivation> ITimedBoostProvider.ActiveBoosts => allBoosts;

    readonly UniqueCoroutine timerRoutine = new UniqueCoroutine();
    
    public LocalTimedBoostProvider(List<TimedBoostActivation> activeBoosts, ICoroutineRunner coroutineRunner)
    {
        allBoosts = activeBoosts;
        timerRoutine.Setup(coroutineRunner);
        timerRoutine.Start(MultiplierUpdater());
    }

    public bool IsAnyBoostActive(MapId id) => allBoosts.Any(x => BoostMatchesCriteria(x, id));

    public float GetTotalMultiplier(MapId id)
    {
        // Sums the multipliers of every matching boost and gives 1 when none match: a Global 2 and
        // a Local 1.5 on this map give 3.5, not 3.
        List<TimedBoostDuration> boostMultipliers = TimedBoostCalculator.CalculateAllBoosts(allBoosts.Where(x => BoostMatchesCriteria(x, id)));
        return TimedBoostCalculator.GetGlobalMultiplier(boostMultipliers);
    }
    
    public TimedBoostActivation GetBoost(string id) => allBoosts.FirstOrDefault(x => x.Id == id);
    
    /// <summary>
    /// An unknown id makes GetBoost return null; List.Remove then finds nothing and returns false,
    /// so no expiry event is raised.
    /// </summary>
    public void ClearBoost(string id) => ClearBoost(GetBoost(id));
    
    void ClearBoost(TimedBoostActivation boost)
    {
        if (allBoosts.Remove(boost))
        {
            RaiseOnBoostExpired(boost);
        }
    }
    
    public void ClearAllBoosts()
    {
        // Permanent boosts survive. The removed ones are copied first so that their expiry events
        // fire only after the list already excludes them.
        TimedBoostActivation[] expiredBoosts = allBoosts.Where(x => !x.IsPermanent).ToArray();
        allBoosts.RemoveAll(x => !x.IsPermanent);
        foreach (TimedBoostActivation boost in expiredBoosts) RaiseOnBoostExpired(boost);
    }

    public bool ActivateGlobalPermanentBoost(string id, float multiplier)
    {
        // Uses a duration of fifty years in seconds, and IsPermanent keeps the sweep and
        // ClearAllBoosts from removing it. A new entry is added even if the id already exists.
        TimedBoostActivation boost = new(MapId.Invalid, WorkstationId.Invalid, TimedBoostType.Global, DateTime.UtcNow, multiplier, TimeSpan.FromDays(50 * 365).TotalSeconds, id, true);
        allBoosts.Add(boost);
        RaiseOnBoostActivated(boost);
        return true;
    }
    
    public bool ActivateGlobalBoost(string id, float multiplier, float duration)
    {
        // Looks up by id alone, whatever the type or map. An existing boost keeps its multiplier
        // and only gains the new duration, and the activation event is raised either way.
        TimedBoostActivation boost = allBoosts.FirstOrDefault(x => x.Id == id);
        if (boost != null)
        {
            IncreaseBoostDuration(boost.Id, duration);
        }
        else
        {
            boost = new TimedBoostActivation(MapId.Invalid, WorkstationId.Invalid, TimedBoostType.Global, DateTime.UtcNow, multiplier, duration, id, false);
            allBoosts.Add(boost);
        }
            
        RaiseOnBoostActivated(boost);
        return true;
        
    }

    public bool ActivateLocalBoost(string id, float multiplier, float duration, MapId mapId)
    {
        // The criteria also accept Global boosts, so a Global boost with this id is extended
        // instead of a new Local one being added.
        TimedBoostActivation boost = allBoosts.FirstOrDefault(x => x.Id == id && BoostMatchesCriteria(x, mapId));
        if (boost != null)
            boost.IncreaseDuration(duration);
        else
        {
            boost = new TimedBoostActivation(mapId, WorkstationId.Invalid, TimedBoostType.Local, DateTime.UtcNow, multiplier, duration, id, false);
            allBoosts.Add(boost);
        }

        RaiseOnBoostActivated(boost);
        return true;
    }

    public TimeSpan GetMinimumDurationLeft(MapId mapId)
    {
        if (allBoosts.Count > 0)
        {
            // Starts at the largest TimeSpan and keeps the smallest TimeLeft among matching
            // boosts. The result can be negative for a boost past its end that the sweep has not
            // removed yet, and it is zero when nothing matches.
            TimeSpan duration = TimeSpan.MaxValue;
            bool hasFoundBoost = false;
            foreach (TimedBoostActivation boost in allBoosts)
            {
                if (!BoostMatchesCriteria(boost, mapId)) continue;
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
    
    bool BoostMatchesCriteria(TimedBoostActivation boost, MapId mapId)
    {
        if (boost.BoostType == TimedBoostType.Global) return true;
        if (boost.BoostType == TimedBoostType.Local && boost.MapId == mapId) return true;
        return false;
    }

    public void IncreaseBoostDuration(string id, double increaseSeconds)
    {
        TimedBoostActivation boost = GetBoost(id);
        // The id must exist: GetBoost returns null for an unknown id, and this call then throws a
        // NullReferenceException.
        boost.IncreaseDuration(increaseSeconds);
    }

    bool HasExpired(TimedBoostActivation boost)
    {
        // Permanent boosts never expire, whatever their TimeLeft; other boosts expire once
        // TimeLeft reaches zero or below.
        if (boost.IsPermanent) return false;
        return boost.TimeLeft <= TimeSpan.Zero;
    }

    protected void RaiseOnBoostExpired(TimedBoostActivation item) => OnBoostExpired?.Invoke(item);

    protected void RaiseOnBoostActivated(TimedBoostActivation item) => OnBoostActivated?.Invoke(item);

    IEnumerator MultiplierUpdater()
    {
        List<TimedBoostActivation> expiredBoosts = new();

        while (true)
        {

            // Expired boosts are collected first because ClearBoost removes from allBoosts, and
            // removing while this Where still enumerates the list would throw.
            foreach (TimedBoostActivation boost in allBoosts.Where(HasExpired))
            {
                expiredBoosts.Add(boost);
            }

            if (expiredBoosts.Count > 0)
            {
                for (int i = 0, c = expiredBoosts.Count; i < c; i++)
                {
                    ClearBoost(expiredBoosts[i]);
                }
            }
                
            expiredBoosts.Clear();
            // The loop never exits on its own; it pauses on Yielder.WaitOneSecond between sweeps.
            yield return Yielder.WaitOneSecond;
        }
        // ReSharper disable once IteratorNeverReturns
    }
}
