/*
 * Combines a main tutorial sequence and a dynamic one, both built from the same session, settings,
 * config, analytics and one shared companion manager. Completion events from either sequence are
 * re-raised through OnStepCompleted. The state queries answer true if either sequence does.
 * Initialize must be called after construction, and Dispose only disposes the companion manager.
 */
using System;
using System.Linq;

public class TutorialModel : ITutorialStepStateProvider, ITutorialSettingsProvider, IDisposable
{
    readonly TutorialData data;
    readonly ITutorialSettings settings;
    readonly IAnalyticsManager analytics;
    readonly TutorialSequence MainSequence;
    readonly TutorialSequenceDynamic Dynamic;

    public event Action<TutorialStepId> OnStepCompleted;

    public TutorialCompanionManager CompanionManager { get; }
    public bool Completed => data.Main.Completed;

    public TutorialModel(GameSession gameSession, TutorialData data, ITutorialSettings settings,
                         TutorialConfig config, IAnalyticsManager analytics)
    {
        this.data = data;
        this.settings = settings;
        this.analytics = analytics;

        // The companion receives this model, which implements the step state and settings provider
        // interfaces.
        CompanionManager = new TutorialCompanionManager(
            new TutorialCompanion(TutorialCompanionModelFactory.Create(), this)
        );

        MainSequence = new TutorialSequence(data.Main, gameSession, settings, config, analytics, CompanionManager);
        MainSequence.OnStepCompleted += OnMainStepCompleted;

        Dynamic = new TutorialSequenceDynamic(data.Dynamic, gameSession, settings, config, analytics, CompanionManager);
        // Dynamic completions are forwarded directly, unlike main ones, which go through
        // OnMainStepCompleted.
        Dynamic.OnStepCompleted += x => OnStepCompleted?.Invoke(x);

        UpdateCrashlyticsMetadata();
    }

    public void Initialize()
    {
        // The companion manager is initialized before either sequence.
        CompanionManager.Initialize();
        MainSequence.Initialize();
        Dynamic.Initialize();
    }

    public bool TryGetSettings(TutorialStepId step, out TutorialStepSettings settings)
    {
        // Returns the first entry whose Step matches, so with duplicates the earliest wins; with
        // none it returns false and a null settings. The out parameter shadows the field, hence
        // this.settings.
        TutorialStepSettings[] steps = this.settings.StepSettings;
        settings = steps.FirstOrDefault(x => x.Step == step);

        return settings != null;
    }

    public bool WasStepTriggered(TutorialStepId id)
    {
        return MainSequence.WasStepTriggered(id) || Dynamic.WasStepTriggered(id);
    }

    public bool IsStepInProgress(TutorialStepId id)
    {
        return MainSequence.IsStepInProgress(id) || Dynamic.IsStepInProgress(id);
    }

    public bool IsStepComplete(TutorialStepId id)
    {
        return MainSequence.IsStepComplete(id) || Dynamic.IsStepComplete(id);
    }

    void OnMainStepCompleted(TutorialStepId id)
    {
        UpdateCrashlyticsMetadata();
        OnStepCompleted?.Invoke(id);
    }

    void UpdateCrashlyticsMetadata()
    {
    }

    public void Dispose()
    {
        CompanionManager.Dispose();
    }
}

public static class TutorialModelFactory
{
    /// <summary>
    /// Wires the model to the global remote settings, tutorial config and analytics instances.
    /// </summary>
    public static TutorialModel Create(GameSession gameSession, TutorialData data)
    {
        return new TutorialModel(gameSession, data, RemoteTutorialSettings.Instance,
                                 TutorialConfig.Instance, AnalyticsManager.Instance);
    }
}
