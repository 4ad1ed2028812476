/*
 * Merges many bounds into one box that encloses them all, by keeping the smallest min corner and
 * the largest max corner; also forwards debug drawing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BoundsUtils
{
    public static Bounds GetAggregatedBounds(IEnumerable<Bounds> bounds)
    {
        var resultBounds = new Bounds();
        // Opposite infinities let the first bound set both corners; with no input they stay
        // infinite.
        var min = Vector3.positiveInfinity;
        var max = Vector3.negativeInfinity;

        foreach (var bound in bounds)
        {
            min = Vector3.Min(min, bound.min);
            max = Vector3.Max(max, bound.max);
        }

        resultBounds.SetMinMax(min, max);

        return resultBounds;
    }

    public static void DebugBounds(Bounds b, Color color)
    {
        DebugExtension.DebugBounds(b, color);
    }
}
