using UnityEngine;

public abstract class ModifiableRoundRunner : EntityRoundRunner
{
    public override float RoundDuration => roundDuration;
    public override bool IsModifierActive => expressRounds.AnyBoostActive;
    
    /// <summary>
    /// Multiplier 2 on a 10 s round gives 5 s.
    /// </summary>
    protected float ExpressRoundDuration => defaultRoundDuration / expressRounds.TotalMultiplier;
    
    private readonly IWorkstationTimedBoostHandler expressRounds;
    private float defaultRoundDuration;
    private readonly WaitForSeconds waitForDefaultRoundDuration;
    private float roundDuration;
    private WaitForSeconds waitRoundRoutine;
    
    public ModifiableRoundRunner(float defaultRoundDuration, IWorkstationTimedBoostHandler expressRounds,
        ICoroutineRunner coroutineRunner, ITimeProvider timeProvider) : base(coroutineRunner, timeProvider)
    {
        this.expressRounds = expressRounds;
        this.defaultRoundDuration = defaultRoundDuration;
        waitForDefaultRoundDuration = new WaitForSeconds(defaultRoundDuration);

        this.expressRounds.OnBoostActivated += HandleModifierTrigger;
        this.expressRounds.OnBoostExpired += HandleModifierTrigger;
        
        EvaluateModifier();
    }
    
    /// <summary>
    /// Takes effect from the next default round on.
    /// </summary>
    public void SetDefaultRoundDuration(float duration) => defaultRoundDuration = duration;
    
    /// <summary>
    /// Re-evaluated at each start so boosts that expired between rounds fall back to the default
    /// time.
    /// </summary>
    public override bool StartRound()
    {
        EvaluateModifier();
        return base.StartRound();
    }

    private void EvaluateModifier()
    {
        if (IsModifierActive)
        {
            SetupExpressRound();
            return;
        }
        
        SetupDefaultRound();
    }
    
    /// <summary>
    /// Calculates the timings of the regular round.
    /// </summary>
    private void SetupDefaultRound()
    {
        roundDuration = defaultRoundDuration;
        waitRoundRoutine = waitForDefaultRoundDuration;
    }
    
    /// <summary>
    /// Calculates the timings of the express round if a larger refresh one is not active.
    /// </summary>
    private void SetupExpressRound()
    {
        // Once an express round is set up it stays until a default round is set, even if the
        // multiplier changes.
        if (waitRoundRoutine != null && waitRoundRoutine != waitForDefaultRoundDuration)
            return;
        
        roundDuration = ExpressRoundDuration;
        waitRoundRoutine = new WaitForSeconds(RoundDuration);
    }
    
    private void HandleModifierTrigger(TimedBoostActivation a)
    {
        // Keeps progress proportional across the switch: 7 s done of 10 s, express 5 s, sets the
        // timer to 3.5 s.
        float ratio = currentRoundTimer / RoundDuration;
        EvaluateModifier();
        currentRoundTimer = RoundDuration * ratio;
    }
    
    public override void Dispose()
    {
        base.Dispose();
        expressRounds.OnBoostExpired -= HandleModifierTrigger;
        expressRounds.OnBoostActivated -= HandleModifierTrigger;
    }
}
