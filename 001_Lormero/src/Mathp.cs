using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Maths helpers over the plain numeric types.
/// </summary>
public static class Mathp
{
    public static double Clamp(double value, double min, double max) => Math.Max(min, Math.Min(max, value));

    public static TimeSpan Max(TimeSpan a, TimeSpan b) => a > b ? a : b;

    /// <summary>
    /// Multipliers add their bonuses: 1.2 and 1.3 give 1.5.
    /// </summary>
    public static float SumMultipliers(float a, float b) => a + b - 1f;

    public static float SumMultipliers(IEnumerable<float> multipliers) => multipliers.Aggregate(1f, SumMultipliers);
}
