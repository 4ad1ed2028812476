/*
 * Shared base for the tutorial sequences. It holds the session, remote settings, config, analytics
 * and companion manager that every sequence and its steps need. The constructor subscribes
 * OnSettingsUpdate to the settings' OnUpdate event, and Dispose removes it again. Subclasses
 * decide how steps are tracked. ShouldSkipStep lets them ask the remote settings whether a step
 * should be skipped.
 */
using System;
using System.Linq;

public abstract class BaseTutorialSequence : ITutorialSequence
{
    /// <summary>
    /// Resources path prefix; the step prefab is loaded from ROOT plus the step id's name.
    /// </summary>
    protected const string ROOT = "TutorialSteps/";

    public abstract event Action OnSequenceComplete;
    public abstract bool Completed { get; }

    protected readonly GameSession gameSession;
    protected readonly ITutorialSettings settings;
    protected readonly TutorialConfig config;
    protected readonly IAnalyticsManager analytics;
    protected readonly TutorialCompanionManager companionManager;

    public BaseTutorialSequence(GameSession gameSession, ITutorialSettings settings, TutorialConfig config,
        IAnalyticsManager analytics, TutorialCompanionManager companion)
    {
        this.gameSession = gameSession;
        this.settings = settings;
        this.config = config;
        this.analytics = analytics;
        companionManager = companion;
        // Subscribed for the object's whole lifetime; Dispose is the only place it is removed.
        settings.OnUpdate += OnSettingsUpdate;
    }

    public abstract bool IsStepInProgress(TutorialStepId id);
    public abstract bool WasStepTriggered(TutorialStepId id);
    public abstract bool IsStepComplete(TutorialStepId id);
    protected abstract void OnSettingsUpdate();

    protected bool ShouldSkipStep(TutorialStepId stepId)
    {
        // Uses the first settings entry for the step. A step with no entry is never skipped.
        var settings = this.settings.StepSettings.FirstOrDefault(x => x.Step == stepId);
        return settings != null && settings.Skip;
    }

    public virtual void Dispose()
    {
        settings.OnUpdate -= OnSettingsUpdate;
    }
}
