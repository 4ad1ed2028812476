/*
 * Drives a tutorial step that teaches the production multiplier (ad campaign) button. The button
 * is locked as soon as the game context starts. It unlocks, glowing, once the calendar runs a
 * schedule or event that is not part of the tutorial; non-tutorial events start it after a delay.
 * Clicking the button claims the companion and shows one speech, whose dismissal calls End.
 * Clicking while locked shows a generic locked speech and releases the companion straight away.
 * OnLeave removes every handler the step attached.
 */
using UnityEngine;

public class AdvertisementCampaignUnlockTutorialStep : DynamicGameContextTutorialStep
{
    /// <summary>
    /// Passed to DelayCall after the first non-tutorial calendar event, before the step starts.
    /// </summary>
    private const int DELAY_AFTER_TRIGGER = 10;
    private OpenProductionMultiplierButton Button => GameSession.UIManager.PersistentUI.OpenProductionMultiplierButton;
    private CalendarModel Calendar => GameSession.ActiveContext.CalendarManager.Model;

    private readonly LocalizedText firstSpeech = new LocalizedText("Main/tutorial_helper_ad_campaign");
    private readonly LocalizedText lockedSpeech = new LocalizedText("Main/tutorial_helper_locked_generic");

    public override void OnStart()
    {
        base.OnStart();

        // Attached in OnStart so the locked speech can be shown before the step itself starts;
        // OnLeave detaches it.
        Button.OnPadlockClick += OnPadlockClick;
    }

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        Button.SetLockedState();

        // An active non-tutorial schedule starts the step at once. Otherwise it waits for the
        // first non-tutorial calendar event.
        if (Calendar.ActiveSchedule != null && Calendar.ActiveSchedule.IsTutorial == false)
        {
            OnStepStart();
        }
        else
        {
            Calendar.OnEventTriggered += OnCalendarEventTriggered;
        }
    }

    private void OnCalendarEventTriggered(ICalendarEventModel evt)
    {
        if (evt.IsTutorialEvent == false)
        {
            // Detached on the first non-tutorial event so a later event cannot start the step a
            // second time.
            Calendar.OnEventTriggered -= OnCalendarEventTriggered;
            this.DelayCall(DELAY_AFTER_TRIGGER, OnStepStart);
        }
    }

    private void OnStepStart()
    {
        StartStep();

        Button.GlowEnabled = true;
        Button.SetUnlockedState();
        Button.OnClick += OnAdvertisementButtonClick;
    }

    private void OnAdvertisementButtonClick()
    {
        // holdInstance true keeps the companion owned by this step after the callback. The next
        // ScheduleExecution from the same step therefore gets it at once instead of being queued.
        CompanionManager.ScheduleExecution(this, OnCompanionAvailable, true);
    }

    private void OnCompanionAvailable(TutorialCompanion companion)
    {
        // The click handler is removed so repeated clicks do not show the speech again.
        Button.OnClick -= OnAdvertisementButtonClick;
        // End is the end callback. It runs when the speech is dismissed, or at once if remote
        // settings skip every page of it.
        CompanionManager.ScheduleExecution(this, x => x.ShowSmall(StepId, CompanionAnchor.BotLeft, (string)firstSpeech, End),
            true);
    }
    
    private void OnPadlockClick()
    {
        // holdInstance false frees the companion right after the speech is shown, so the locked
        // hint never blocks other callers.
        CompanionManager.ScheduleExecution(this,
            x => x.ShowSmall(StepId, CompanionAnchor.BotLeft, (string)lockedSpeech, null), false);
    }

    public override void OnLeave()
    {
        base.OnLeave();

        Button.GlowEnabled = false;

        // Removing a handler that was never added is a no-op in C#, so OnLeave works at any stage
        // of the step.
        Button.OnClick -= OnAdvertisementButtonClick;
        Button.OnPadlockClick -= OnPadlockClick;
        Calendar.OnEventTriggered -= OnCalendarEventTriggered;
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.IntroduceAdCampaign();
    }
}
