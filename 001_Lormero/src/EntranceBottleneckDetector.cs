/*
 * Tracks entrance bottleneck episodes. A start raises OnBottleneckStarted and runs a routine that
 * ends the episode by itself after the maximum duration. An explicit end stops that routine and
 * raises OnBottleneckEnded.
 */
using System;
using System.Collections;

public class EntranceBottleneckDetector : IDisposable, IEntranceBottleneckDetector
{
    public event System.Action OnBottleneckStarted;
    public event System.Action OnBottleneckEnded;

    private readonly ITimeProvider timeProvider;
    private readonly UniqueCoroutine bottleneckRoutine;

    /// <summary>
    /// Starting at float.MinValue means the first start is never held back by the cooldown.
    /// </summary>
    private float lastBottleneckTime = float.MinValue;
    private bool autoEnded;

    public EntranceBottleneckDetector(ITimeProvider timeProvider, ICoroutineRunner coroutineRunner)
    {
        this.timeProvider = timeProvider;
        bottleneckRoutine = new UniqueCoroutine(coroutineRunner);
    }

    public void HandleBottleneckStart()
    {
        // A start within the cooldown of the previous one is ignored, unless that episode timed
        // out; an explicit end clears autoEnded, so the cooldown applies again.
        if (!autoEnded && timeProvider.Time < lastBottleneckTime + Settings.MapEntranceSettings.BOTTLENECK_COOLDOWN)
        {
            return;
        }

        lastBottleneckTime = timeProvider.Time;
        bottleneckRoutine.Start(BottleneckRoutine());
        OnBottleneckStarted?.Invoke();
    }

    public void HandleBottleneckEnd()
    {
        autoEnded = false;
        bottleneckRoutine.Stop();
        OnBottleneckEnded?.Invoke();
    }

    private IEnumerator BottleneckRoutine()
    {
        // The time is checked only at each Yielder.WaitOneSecond step, so the automatic end can
        // come slightly after the exact maximum duration.
        while (timeProvider.Time < lastBottleneckTime + Settings.MapEntranceSettings.MAX_BOTTLENECK_DURATION)
        {
            yield return Yielder.WaitOneSecond;
        }
        autoEnded = true;
        OnBottleneckEnded?.Invoke();
    }

    public void Dispose()
    {
        bottleneckRoutine.Stop();
    }
}
