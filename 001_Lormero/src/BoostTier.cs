/*
 * Serializable boost tier holding an hour range and a multiplier, set in the Inspector or by a
 * constructor. IsInInterval tests whether a value lies in that range.
 */
using System;
using System.Diagnostics;
using UnityEngine;

[Serializable]
[DebuggerDisplay("multiplier = {multiplier}, hours = {hours}")]
public struct BoostTier
{
    public Vector2Int Hours => hours;
    public float Multiplier => multiplier;
    
    [SerializeField]
    private Vector2Int hours;
    
    [SerializeField]
    private float multiplier;

    public BoostTier(int intervalMin, int intervalMax, float multiplier) : this(new Vector2Int(intervalMin, intervalMax), multiplier)
    {
    }

    public BoostTier(Vector2Int intervalMinMax, float multiplier)
    {
        hours = intervalMinMax;
        this.multiplier = multiplier;
    }

    public bool IsInInterval(double value)
    {
        value = Mathp.Clamp(value, int.MinValue, int.MaxValue);
        // The range is half-open, so with hours (2, 5) a value of 2 is outside and 5 is inside.
        return value > hours.x && value <= hours.y;
    }
}
