/*
 * Pairs one reusable WaitForSeconds with the duration it was built from.
 */
using UnityEngine;

public class CachedWaitForSeconds
{
    public CachedWaitForSeconds(float duration)
    {
        Waiter = new WaitForSeconds(duration);
        Duration = duration;
    }

    public readonly WaitForSeconds Waiter;
    public readonly float Duration;
}
