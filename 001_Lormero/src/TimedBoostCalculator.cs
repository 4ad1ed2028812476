/*
 * Turns boost activations into TimedBoostDuration snapshots and combines them. Multipliers are
 * added together, not multiplied, and 1 is returned only when there is nothing to add. Local
 * boosts can also be grouped per map into a dictionary that the per-map lookups read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class TimedBoostCalculator
{
    public const float BASE_MULTIPLIER = 1f;
    
    public static Dictionary<MapId, List<TimedBoostDuration>> CalculateLocalBoosts(IEnumerable<TimedBoostActivation> activeBoosts)
    {
        var dictionary = new Dictionary<MapId, List<TimedBoostDuration>>();
        // Only Local boosts are kept and grouped by MapId, so each dictionary list is non-empty
        // and holds the boosts of a single map.
        IGrouping<MapId, TimedBoostActivation>[] groupings = activeBoosts
            .Where(x => x.BoostType == TimedBoostType.Local)
            .GroupBy(x => x.MapId)
            .ToArray();
        foreach (IGrouping<MapId,TimedBoostActivation> group in groupings)
        foreach (TimedBoostActivation boostActivation in group)
        {
            var boost = new TimedBoostDuration(boostActivation.Multiplier, boostActivation.Duration, boostActivation.StartDate, boostActivation.BoostType);
            // GroupBy yields each key once, so the first boost of a group creates the list and the
            // rest of the group append to it.
            if (dictionary.TryGetValue(group.Key, out var value))
                value.Add(boost);
            else
                dictionary.Add(group.Key, new List<TimedBoostDuration>(){boost});
        }
        return dictionary;
    }
    
    public static List<TimedBoostDuration> CalculateAllBoosts(IEnumerable<TimedBoostActivation> activeBoosts) => 
        activeBoosts.Select(x => new TimedBoostDuration(x.Multiplier, x.Duration, x.StartDate, x.BoostType)).ToList();
    
    public static TimeSpan GetCurrentLocalDuration(MapId map, Dictionary<MapId, List<TimedBoostDuration>> activeBoosts)
    {
        // Takes the longest total Duration, not the longest time left; a map with no entry gives
        // zero.
        return activeBoosts.TryGetValue(map, out var boosts) ? 
            boosts.Where(x => x.BoostType == TimedBoostType.Local).Max(x => x.Duration)
            : TimeSpan.Zero;
    }
    
    public static float GetCurrentLocalMultiplier(MapId map, Dictionary<MapId, List<TimedBoostDuration>> activeBoosts)
    {
        // When the map has an entry, the sum has no base added: one Local boost of 1.5 gives 1.5,
        // while a map with no entry gives 1.
        return activeBoosts.TryGetValue(map, out var boosts)
            ? boosts.Where(x => x.BoostType == TimedBoostType.Local).Sum(x => x.Multiplier) 
            : BASE_MULTIPLIER;
    }
    
    /// <summary>
    /// Two boosts of 2 and 1.5 give 3.5; an empty list gives 1.
    /// </summary>
    public static float GetGlobalMultiplier(IReadOnlyList<TimedBoostDuration> activeBoosts) => 
        activeBoosts.Count > 0 ? activeBoosts.Sum(x => x.Multiplier) : BASE_MULTIPLIER;
}

public class TimedBoostDuration
{
    public readonly float Multiplier;
    public readonly TimeSpan Duration;
    public readonly DateTime StartDate;
    public readonly TimedBoostType BoostType;
    /// <summary>
    /// Computed from the current UTC time, so it shrinks between calls and goes negative after the
    /// end.
    /// </summary>
    public TimeSpan TimeLeft => StartDate.Add(Duration) - DateTime.UtcNow;
    
    public TimedBoostDuration(float multiplier, double durationSeconds, DateTime startDate, TimedBoostType boostType)
        : this(multiplier, TimeSpan.FromSeconds(durationSeconds), startDate, boostType) { }
    
    public TimedBoostDuration(float multiplier, TimeSpan duration, DateTime startDate, TimedBoostType boostType)
    {
        Multiplier = multiplier;
        Duration = duration;
        StartDate = startDate;
        BoostType = boostType;
    }
}
