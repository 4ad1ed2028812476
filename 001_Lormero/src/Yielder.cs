using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared yield instructions, so coroutines do not allocate a new one on every wait.
/// </summary>
public static class Yielder
{
    private static readonly Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

    public static WaitForEndOfFrame WaitEndOfFrame { get; } = new WaitForEndOfFrame();
    public static WaitForSeconds WaitOneSecond { get; } = Wait(1f);
    public static WaitForSeconds WaitHalfSecond { get; } = Wait(0.5f);

    public static WaitForSeconds Wait(float seconds)
    {
        if (!waits.TryGetValue(seconds, out var wait))
        {
            waits[seconds] = wait = new WaitForSeconds(seconds);
        }

        return wait;
    }
}
