/*
 * Random helpers: a per-axis Vector3 range and a pick among entries weighted by a function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class RandomUtils
{
    public static Vector3 Range(Vector3 min, Vector3 max) => new Vector3(
        UnityEngine.Random.Range(min.x, max.x),
        UnityEngine.Random.Range(min.y, max.y),
        UnityEngine.Random.Range(min.z, max.z));

    /// <summary>
    /// Picks an entry with a chance proportional to its weight.
    /// </summary>
    public static T WeightedRandom<T>(IReadOnlyList<T> entries, Func<T, float> weight)
    {
        // The roll is drawn between zero and the weight total. With weights 1 and 3 and a roll of
        // 2.5, it falls to 1.5 and then to -1.5, so the second entry is chosen.
        var roll = UnityEngine.Random.Range(0f, entries.Sum(weight));
        foreach (var entry in entries)
        {
            roll -= weight(entry);
            if (roll <= 0f)
            {
                return entry;
            }
        }

        // Reached when rounding leaves the roll just above zero after every entry.
        return entries[entries.Count - 1];
    }
}
