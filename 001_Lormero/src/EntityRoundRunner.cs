/*
 * Times one round at a time. StartRound checks CanStartRound, marks the runner running and starts
 * RoundRoutine on a UniqueCoroutine, which adds frame time until RoundDuration is reached and then
 * raises OnRoundEnded. Subclasses supply the duration, the availability rule and the ready event.
 * Dispose stops the routine without raising OnRoundEnded.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class EntityRoundRunner : IRoundRunner
{
    public abstract event Action<IRoundRunner> OnRoundReadyToStart;
    public event Action OnDisposed;
    public event RoundStartedHandler OnRoundStarted;
    public event Action<IRoundRunner> OnRoundEnded;
    
    protected readonly UniqueCoroutine coroutineRunner;
    protected readonly ITimeProvider timeProvider;
    
    public bool IsRunning { get; private set; }
    public bool CanStartRound => Enabled && !IsRunning && IsAvailable;
    
    public abstract float RoundDuration { get; }
    public float DurationLeft => RoundDuration - currentRoundTimer;
    protected float currentRoundTimer;
    public bool Enabled { get; set; } = true;
    public abstract bool IsModifierActive { get; }
    protected abstract bool IsAvailable { get; }

    public EntityRoundRunner(ICoroutineRunner coroutineRunner, ITimeProvider timeProvider)
    {
        this.coroutineRunner = new UniqueCoroutine(coroutineRunner);
        this.timeProvider = timeProvider;
    }
    
    public abstract bool PrepareRound(bool waitGuestArrival);
    public virtual bool StartRound()
    {
        if (CanStartRound)
        {
            IsRunning = true;
            StartRoundRoutine();
            return true;
        }
        
        return false;
    }
    
    private void StartRoundRoutine() => coroutineRunner.Start(RoundRoutine());

    private IEnumerator RoundRoutine()
    {
        // Waits one frame before the round begins; IsRunning is already true, so another
        // StartRound in that frame is refused.
        yield return null;
        float duration = RoundDuration;
        OnRoundStarted?.Invoke(this, duration);
        currentRoundTimer = 0;
        // RoundDuration is re-read every frame, so a duration change mid-round moves the end,
        // while OnRoundStarted received the value captured above.
        while (currentRoundTimer < RoundDuration)
        {
            currentRoundTimer += timeProvider.DeltaTime;
            yield return null;
        }
        
        IsRunning = false;
        OnRoundEnded?.Invoke(this);
    }

    public virtual void Dispose()
    {
        IsRunning = false;
        coroutineRunner.Stop();
        OnDisposed?.Invoke();
    }
}
