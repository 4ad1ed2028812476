/*
 * Runs the configured StepSequences one step at a time and saves the active index in
 * TutorialSequenceData. Each step is a prefab loaded from Resources, instantiated, set up and
 * started. When it raises OnEnd, it is destroyed and Advance is handed to the coroutine runner.
 * Advance moves the saved index on and creates the next step. After the last step it marks the
 * sequence completed. Updates to the remote settings can skip the running step.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class TutorialSequence : BaseTutorialSequence
{
    public event Action<TutorialStepId> OnStepCompleted;
    public override event Action OnSequenceComplete;

    private readonly TutorialSequenceData data;
    private TutorialStep activeStep;

    public override bool Completed => data.Completed;
    /// <summary>
    /// Invalid when no step object exists yet.
    /// </summary>
    public TutorialStepId ActiveStepId => activeStep?.StepId ?? TutorialStepId.Invalid;

    public TutorialSequence(TutorialSequenceData data, GameSession gameSession, ITutorialSettings settings,
        TutorialConfig config, IAnalyticsManager analytics, TutorialCompanionManager companionManager) : base(
        gameSession, settings, config, analytics, companionManager)
    {
        this.data = data;
    }
    
    public void Initialize()
    {
        if (data.Completed)
        {
            return;
        }

        settings.OnUpdate += OnSettingsUpdate;
        // Covers saved data whose ActiveStep is null, such as data deserialized without that
        // field.
        if (data.ActiveStep == null)
        {
            data.ActiveStep = new SequenceTutorialStepData();
        }

        // A step saved as completed but not yet advanced past is not recreated; the sequence moves
        // straight to the next one.
        if (data.ActiveStep.Completed)
        {
            Advance();
        }
        else
        {
            CreateStep(data.ActiveStep);
        }
    }

    public override bool IsStepInProgress(TutorialStepId id)
    {
        // Example: with StepSequences [A, B, C] and index 1, A is triggered and complete, B is in
        // progress and triggered but not complete, and C is none of these. An id that is not
        // configured gives false in all three checks.
        var stepIndex = config.StepSequences.IndexOf(id);
        if (stepIndex == -1)
        {
            return false;
        }

        return data.Completed == false && data.ActiveStep.StepIndex == stepIndex;
    }

    public override bool WasStepTriggered(TutorialStepId id)
    {
        var stepIndex = config.StepSequences.IndexOf(id);
        if (stepIndex == -1)
        {
            return false;
        }

        return data.Completed || data.ActiveStep.StepIndex >= stepIndex;
    }

    public override bool IsStepComplete(TutorialStepId id)
    {
        var stepIndex = config.StepSequences.IndexOf(id);
        if (stepIndex == -1)
        {
            return false;
        }

        return data.Completed || data.ActiveStep.StepIndex > stepIndex;
    }

    private void CreateStep(SequenceTutorialStepData data)
    {
        // The prefab is chosen by StepIndex, while ShouldSkipStep below reads the saved StepId.
        var stepId = config.StepSequences[data.StepIndex];
        activeStep = Object.Instantiate(Resources.Load<TutorialStep>(ROOT + stepId));
        activeStep.OnComplete += OnStepComplete;
        activeStep.OnEnd += OnStepEnd;
        activeStep.Setup(data, gameSession, companionManager);
        activeStep.OnStart();

        // The skip check comes after OnStart, so the step is already started when it is skipped.
        if (ShouldSkipStep(data.StepId))
        {
            activeStep.Skip();
        }
    }

    private void OnStepComplete(TutorialStep step)
    {
        step.EndStepAnalytics();
    }

    private void Advance()
    {
        // Example: with 3 configured steps, index 2 is the last. 2 >= 2 marks the sequence
        // complete instead of creating a fourth step.
        if (data.ActiveStep.StepIndex >= config.StepSequences.Length - 1)
        {
            data.Completed = true;
            OnSequenceComplete?.Invoke();
            return;
        }

        data.ActiveStep.StepIndex++;
        // StepId moves to the next enum value alongside StepIndex and is not read from
        // config.StepSequences.
        data.ActiveStep.StepId++;
        data.ActiveStep.Completed = false;

        CreateStep(data.ActiveStep);
    }

    private void OnStepEnd(TutorialStep step)
    {
        OnStepCompleted?.Invoke(step.StepId);
        DestroyActiveStep();

        // Advance goes through the coroutine runner instead of running inside the step's OnEnd
        // callback.
        gameSession.ActiveContext.CoroutineRunner.DelayCall(null, Advance);
    }

    private void DestroyActiveStep()
    {
        if (activeStep == null)
        {
            return;
        }
        
        // Handlers are detached before OnLeave so nothing the step raises while leaving reaches
        // this sequence.
        activeStep.OnComplete -= OnStepComplete;
        activeStep.OnEnd -= OnStepEnd;
        // An exception in OnLeave is logged and does not stop the GameObject from being destroyed.
        try
        {
            activeStep.OnLeave();
        }
        catch (Exception exception)
        {
            UnityEngine.Debug.LogError("Exception while leaving tutorial step. " + activeStep.StepId);
            UnityEngine.Debug.LogException(exception);
        }

        Object.Destroy(activeStep.gameObject);
    }

    protected override void OnSettingsUpdate()
    {
        if (activeStep == null)
        {
            return;
        }

        if (ShouldSkipStep(activeStep.StepId))
        {
            activeStep.Skip();
        }
    }

    public override void Dispose()
    {
        base.Dispose();

        settings.OnUpdate -= OnSettingsUpdate;

        DestroyActiveStep();
    }
}
