/*
 * Runs every configured dynamic step in parallel rather than in order. Each step's progress is
 * stored in TutorialDynamicData, matched by step id and created when missing. Steps already
 * completed are not instantiated. Steps that end are destroyed and removed from activeSteps. The
 * sequence counts as completed once activeSteps is empty, and both OnComplete and OnEnd check for
 * that. Remote settings updates skip any active step they mark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;

public class TutorialSequenceDynamic : BaseTutorialSequence
{
    public event Action<TutorialStepId> OnStepCompleted;
    public override event Action OnSequenceComplete;

    private readonly TutorialDynamicData data;
    private readonly List<TutorialStep> activeSteps = new List<TutorialStep>();

    /// <summary>
    /// True before Initialize and when every configured step was already completed.
    /// </summary>
    public override bool Completed => activeSteps.Count == 0;

    public TutorialSequenceDynamic(TutorialDynamicData data, GameSession gameSession, ITutorialSettings settings,
        TutorialConfig config, IAnalyticsManager analytics, TutorialCompanionManager companion) : base(gameSession,
        settings, config, analytics,
        companion)
    {
        this.data = data;
    }

    public void Initialize()
    {
        foreach (var stepType in config.DynamicSteps)
        {
            var stepData = GetOrCreateStepData(stepType);
            // Only steps that are not completed are instantiated; completed ones keep just their
            // saved data.
            if (stepData.Completed == false)
            {
                var step = CreateStep(stepType, stepData);
                step.Setup(stepData, gameSession, companionManager);
                activeSteps.Add(step);
                
                step.OnStart();
                // The skip check comes after OnStart, so a skipped step has already started.
                if (ShouldSkipStep(step.StepId))
                {
                    step.Skip();
                }
            }
        }
    }

    private TutorialStep CreateStep(TutorialStepId stepId, TutorialStepData stepData)
    {
        var step = Object.Instantiate(UnityEngine.Resources.Load<TutorialStep>(ROOT + stepId));
        step.OnComplete += OnStepComplete;
        step.OnEnd += OnStepEnd;
        step.Setup(stepData, gameSession, companionManager);

        return step;
    }

    /// <summary>
    /// The Completed check only passes once activeSteps is empty, because the list shrinks only in
    /// DestroyStep.
    /// </summary>
    private void OnStepComplete(TutorialStep step)
    {
        step.EndStepAnalytics();

        if (Completed)
        {
            OnSequenceComplete?.Invoke();
        }
    }

    private void OnStepEnd(TutorialStep step)
    {
        OnStepCompleted?.Invoke(step.StepId);
        DestroyStep(step);

        if (Completed)
        {
            OnSequenceComplete?.Invoke();
        }
    }
    
    private TutorialStepData GetOrCreateStepData(TutorialStepId step)
    {
        // The first entry with the id wins. A new entry is appended to the saved list so the
        // step's progress is kept.
        var existingData = data.Steps.FirstOrDefault(x => x.StepId == step);
        if (existingData == null)
        {
            existingData = new TutorialStepData
            {
                StepId = step
            };

            data.Steps.Add(existingData);
            existingData.StepId = step;
        }

        return existingData;
    }

    private void DestroyStep(TutorialStep step)
    {
        if (step == null)
        {
            return;
        }

        step.OnComplete -= OnStepComplete;
        step.OnEnd -= OnStepEnd;
        // An exception in OnLeave is logged, and the step is still removed from activeSteps and
        // destroyed.
        try
        {
            step.OnLeave();
        }
        catch (Exception exception)
        {
            UnityEngine.Debug.LogError("Exception while leaving tutorial step. " + step.StepId);
            UnityEngine.Debug.LogException(exception);
        }

        activeSteps.Remove(step);

        Object.Destroy(step.gameObject);
    }

    public override bool IsStepComplete(TutorialStepId id)
    {
        // Read from the saved data, so it also covers steps completed in earlier runs that were
        // never instantiated.
        return data.Steps.FirstOrDefault(x => x.StepId == id)?.Completed ?? false;
    }

    public override bool IsStepInProgress(TutorialStepId id)
    {
        // Only steps that have reported StepStarted count; a created step that has not started is
        // not in progress.
        return activeSteps.FirstOrDefault(x => x.StepId == id)?.StepStarted ?? false;
    }

    public override bool WasStepTriggered(TutorialStepId id)
    {
        if (IsStepComplete(id))
        {
            return true;
        }

        return activeSteps.Where(x => x.StepStarted).Any(x => x.StepId == id);
    }

    protected override void OnSettingsUpdate()
    {
        // The loop runs over a copy because a skipped step that ends is removed from activeSteps
        // by DestroyStep.
        var steps = activeSteps.ToList();
        foreach (var step in steps)
        {
            if (ShouldSkipStep(step.StepId))
            {
                step.Skip();
            }
        }
    }
}
