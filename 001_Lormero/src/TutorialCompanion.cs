/*
 * Wraps the single companion model behind a speech API. ShowBig and ShowSmall look up the remote
 * speech settings for the step and speech term. When every page of the speech is marked as
 * skipped, nothing is shown and the end callback may run at once. Otherwise the model is shown and
 * the callback is stored until the model raises OnDismiss. The ShowCustom methods pass no
 * settings, so they cannot be skipped remotely. Hide only acts for the step that the manager last
 * registered as owner.
 */
using System;
using System.Linq;
using UnityEngine.Assertions;

public class TutorialCompanion : IDisposable
{
    private const string COMPANION_DEFAULT_NAME_TERM = "Chris";
    private readonly TutorialCompanionModel model;
    private readonly ITutorialSettingsProvider settingsProvider;
    /// <summary>
    /// Holds one pending callback at a time. Each Show replaces it, and OnSpeechDismiss clears it
    /// before running it.
    /// </summary>
    private Action endCallback;
    private object owner;

    public TutorialCompanion(TutorialCompanionModel companionModel,
        ITutorialSettingsProvider settingsProvider)
    {
        this.settingsProvider = settingsProvider;
        model = companionModel;
        companionModel.OnDismiss += OnSpeechDismiss;
    }

    public void Initialize()
    {
        var factory = new TutorialCompanionViewFactory();
        // Builds the controller that binds the model to the big, small and custom small views plus
        // the session's SFX.
        var controller = new TutorialCompanionController(model, GameSession.Current.AudioModel.SFX,
            factory.CreateBigLazy(), factory.CreateSmallLazy(), factory.CreateSmallCustomLazy());
    }

    public void SetOwner(object owner)
    {
        this.owner = owner;
    }

    public void ShowBig(TutorialStepId stepId, string speechTerm)
    {
        ShowBig(stepId, COMPANION_DEFAULT_NAME_TERM, speechTerm, null, true);
    }

    public void ShowBig(TutorialStepId stepId, string speechTerm, Action endCallback)
    {
        ShowBig(stepId, COMPANION_DEFAULT_NAME_TERM, speechTerm, endCallback, true);
    }

    public void ShowBig(TutorialStepId stepId, string speechTerm, Action endCallback,
        bool callOnRemoteSkip = true)
    {
        ShowBig(stepId, COMPANION_DEFAULT_NAME_TERM, speechTerm, endCallback, callOnRemoteSkip);
    }

    /// <summary>
    /// All ShowBig overloads end here and use the TopLeft anchor. When callOnRemoteSkip is false, a
    /// remotely skipped speech drops the callback instead of running it.
    /// </summary>
    public void ShowBig(TutorialStepId stepId, string title, string speechTerm, Action endCallback,
        bool callOnRemoteSkip)
    {
        var settings = GetSettings(speechTerm, stepId);
        if (ShouldSkip(settings))
        {
            if (callOnRemoteSkip && endCallback != null)
            {
                endCallback();
            }

            return;
        }

        this.endCallback = endCallback;
        model.Show(CompanionType.Big, CompanionAnchor.TopLeft, title, speechTerm, settings);
    }

    public void ShowSmall(TutorialStepId stepId, CompanionAnchor anchor, string speechTerm,
        Action endCallback = null, bool callOnRemoteSkip = true)
    {
        var settings = GetSettings(speechTerm, stepId);
        if (ShouldSkip(settings))
        {
            if (callOnRemoteSkip && endCallback != null)
            {
                endCallback();
            }

            return;
        }

        // Hiding the current speech raises OnDismiss, which runs the previous end callback before
        // this one replaces it.
        if (model.Showing)
        {
            model.Hide(false);
        }

        this.endCallback = endCallback;
        model.Show(CompanionType.Small, anchor, null, speechTerm, settings);
    }

    public void ShowCustomChrisSmall(CompanionAnchor anchor, string speechTerm, Action endCallback = null)
    {
        if (model.Showing)
        {
            model.Hide(false);
        }

        this.endCallback = endCallback;
        model.Show(CompanionType.Small, anchor, null, speechTerm, null);
    }

    public void ShowCustomSmall(CompanionAnchor anchor, string speechTerm, bool angry, Action endCallback = null)
    {
        if (model.Showing)
        {
            model.Hide(false);
        }

        this.endCallback = endCallback;
        model.Show(angry ? CompanionType.SmallCustomAngry : CompanionType.SmallCustom, anchor, null, speechTerm, null);
    }
    
    public void Hide(TutorialStep step, bool instantHide = false)
    {
        // Reference comparison with the owner passed in by
        // TutorialCompanionManager.TryGetInstance. A step that is not the current owner cannot
        // hide another owner's speech.
        if (owner == step)
        {
            model.Hide(instantHide);
        }
    }

    private CompanionSpeechSettings GetSettings(string speech, TutorialStepId stepId)
    {
        // The TryGetSettings result is ignored; a null settings object is the only sign that no
        // entry was found.
        settingsProvider.TryGetSettings(stepId, out var settings);
        if (settings == null)
        {
            return null;
        }

        var array = settings.SpeechSettings;
        if (array == null)
        {
            return null;
        }

        // Picks the first speech entry whose term matches exactly; null when no entry matches.
        return array.FirstOrDefault(x => x.SpeechTerm == speech);
    }

    private bool ShouldSkip(CompanionSpeechSettings settings)
    {
        // Missing settings or a null skip list mean the speech is shown.
        if (settings == null || settings.DialogSkips == null)
        {
            return false;
        }
        // All returns true for an empty array, so an empty DialogSkips skips the speech. With
        // [true, false], only the first page is skipped, and the model handles that skip itself.
        return settings.DialogSkips.All(x => x);
    }

    private void OnSpeechDismiss()
    {
        // Cleared before invoking so a later dismiss cannot call the same callback twice.
        var callback = endCallback;
        endCallback = null;
        callback?.Invoke();
    }

    public void Dispose()
    {
        model.OnDismiss -= OnSpeechDismiss;
        model.Dispose();
    }
}
