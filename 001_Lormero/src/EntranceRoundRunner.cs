/*
 * Runs entrance rounds that start themselves: each time the queue reports a ready guest,
 * StartRound is tried, and it succeeds only when the runner is enabled, not running and has at
 * least one ready guest.
 */
using System;
using UnityEngine;

public class EntranceRoundRunner : ModifiableRoundRunner
{
    public readonly IEntranceQueueModel Queue;
    
    /// <summary>
    /// Empty accessors, so subscribers are never called.
    /// </summary>
    public override event Action<IRoundRunner> OnRoundReadyToStart
    {
        add { }
        remove { }
    }

    protected override bool IsAvailable => Queue.EntitiesReady != 0;

    public EntranceRoundRunner(IEntranceQueueModel queue, float defaultRoundDuration, 
        IWorkstationTimedBoostHandler expressRounds, ICoroutineRunner coroutineRunner,
        ITimeProvider timeProvider) : base(defaultRoundDuration, expressRounds, coroutineRunner, timeProvider)
    {
        Queue = queue;
        queue.OnEntityReady += EvaluateRoundReadiness;
    }
    
    public override bool PrepareRound(bool waitGuestArrival) => true;
    
    private void EvaluateRoundReadiness() => StartRound();
}
