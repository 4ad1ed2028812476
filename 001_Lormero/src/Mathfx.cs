using UnityEngine;

/// <summary>
/// Easing helpers.
/// </summary>
public static class Mathfx
{
    /// <summary>
    /// Eases in and out: slow at both ends, fastest half way.
    /// </summary>
    public static Vector3 Hermite(Vector3 start, Vector3 end, float value) =>
        Vector3.Lerp(start, end, value * value * (3f - 2f * value));
}
