/*
 * Holds an attraction's round until a confirmed number of queued guests are ready, then raises
 * OnRoundReadyToStart so a listener can call StartRound. PrepareRound fixes GuestsConfirmed and
 * opens the preparing state. Each OnEntityReady from the queue re-checks that state, and a
 * successful StartRound closes it. Round duration and boost handling come from
 * ModifiableRoundRunner.
 */
using System;
using UnityEngine;

/// <summary>
/// Starts the round when a predicted amount of guests arrived.
/// </summary>
public class AttractionRoundRunner : ModifiableRoundRunner
{
    private readonly IQueueModel<IGuestModel> queue;
    
    public override event Action<IRoundRunner> OnRoundReadyToStart;
    
    public int GuestsConfirmed { get; private set; }
    public bool IsPreparingRound { get; private set; }
    /// <summary>
    /// With GuestsConfirmed at 0, as after Dispose, this reduces to the queue not being empty.
    /// </summary>
    protected override bool IsAvailable => queue.Count != 0 && queue.EntitiesReady >= GuestsConfirmed;

    public AttractionRoundRunner(IQueueModel<IGuestModel> queue, float defaultRoundDuration,
        IWorkstationTimedBoostHandler roundTimeBoostProvider, ICoroutineRunner coroutineRunner, 
        ITimeProvider timeProvider) : base(defaultRoundDuration, roundTimeBoostProvider, coroutineRunner, timeProvider)
    {
        this.queue = queue;
        queue.OnEntityReady += EvaluateRoundReadiness;
    }

    /// <summary>
    /// Waits until enough guests join the queue.
    /// </summary>
    public override bool PrepareRound(bool waitGuestArrival)
    {
        if (!Enabled)
            return false;
                
        // Example: 5 guests queued and 3 ready. Waiting confirms 5 and fires only once the fifth
        // guest is ready; not waiting confirms 3 and fires at once.
        if (waitGuestArrival)
            GuestsConfirmed = queue.Count;
        else
            GuestsConfirmed = queue.EntitiesReady;
      
        if (GuestsConfirmed == 0)
        {
            IsPreparingRound = false;
            return false;
        }
                    
        IsPreparingRound = true;
        EvaluateRoundReadiness();
        
        return true;
    }

    public override bool StartRound()
    {
        bool result = base.StartRound();
        if (result)
            IsPreparingRound = false;
        
        return result;
    }
    
    /// <summary>
    /// While preparing with the count met, the event is raised again on every ready guest until a
    /// StartRound succeeds.
    /// </summary>
    private void EvaluateRoundReadiness()
    {
        if (!IsPreparingRound) return;
        
        if (queue.EntitiesReady < GuestsConfirmed)
            return;
        
        OnRoundReadyToStart?.Invoke(this);
    }

    public override void Dispose()
    {
        base.Dispose();
        GuestsConfirmed = 0;
        IsPreparingRound = false;
    }
}
