/*
 * On the first map, locks the calendar button until more than one attraction is built, then
 * creates a tutorial schedule if needed and unlocks the button with a glow. A click schedules the
 * companion's schedule speech, which ends the step when done. On any map past Map1 the step ends
 * at once, and skipping it marks the schedule tutorial as triggered in the save data and
 * reinitializes the calendar model.
 */
using UnityEngine;

public class ScheduleUnlockTutorialStep : DynamicGameContextTutorialStep
{
    private readonly LocalizedText firstSpeech = new LocalizedText("Main/tutorial_helper_schedule");
    private readonly LocalizedText lockedSpeech = new LocalizedText("Main/tutorial_helper_locked_generic");

    private CalendarModel CalendarModel => GameSession.ActiveContext.CalendarManager.Model;

    private OpenCalendarButton CalendarButton => GameSession.UIManager.PersistentUI.OpenCalendarButton;

    private ManagementCenterModel ManagementCenter => GameSession.ActiveContext.MapManager.ManagementCenter;

    public override void OnStart()
    {
        base.OnStart();
        CalendarButton.OnPadlockClick += OnPadlockClick;
    }

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        // The active map id is cast to MapId, so any map ordered after Map1 ends the step before
        // the button is locked.
        if ((MapId)GameSession.ActiveMapId > MapId.Map1)
        {
            End();
            return;
        }

        CalendarButton.SetLockedState();

        // More than one means at least two: with one attraction built, the step waits for the next
        // build.
        if (ManagementCenter.TotalAttractionsBuilt > 1)
        {
            OnStepStart();
            return;
        }

        ManagementCenter.OnEntityBuilt += OnEntityBuilt;
    }

    protected override void OnSkip()
    {
        base.OnSkip();
        Persistence.GameSaveFile.Model.GameSessionData.SportsCalendar.WasTutorialScheduleTriggered = true;
        GameSession.ActiveContext.CalendarManager.Model.Initialize();
    }

    private void OnEntityBuilt(WorkstationId id)
    {
        // Any build event starts the step; the attraction count is not checked again here.
        ManagementCenter.OnEntityBuilt -= OnEntityBuilt;
        OnStepStart();
    }

    private void OnStepStart()
    {
        StartStep();

        // A tutorial schedule is created only when none is active or the active one is not a
        // tutorial, so re-entering keeps an existing one.
        if (CalendarModel.ActiveSchedule == null || !CalendarModel.ActiveSchedule.IsTutorial)
        {
            CalendarModel.CreateTutorialSchedule();
        }

        CalendarButton.GlowEnabled = true;
        CalendarButton.SetUnlockedState();
        CalendarButton.OnClick += OnCalendarButtonClick;
    }

    private void OnCalendarButtonClick()
    {
        CalendarButton.OnClick -= OnCalendarButtonClick;

        CompanionManager.ScheduleExecution(this, x =>
        {
            x.ShowSmall(StepId, CompanionAnchor.BotLeft, firstSpeech, End);
        });
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("10_event_guide");
        Debug.Log("tut----------------------10_event_guide-------------------");
    }

    private void OnPadlockClick()
    {
        CompanionManager.ScheduleExecution(this, x =>
        {
            x.ShowSmall(StepId, CompanionAnchor.BotLeft, lockedSpeech);
        }, holdInstance: false);
    }

    public override void OnLeave()
    {
        base.OnLeave();
        CalendarButton.GlowEnabled = false;
        CalendarButton.OnClick -= OnCalendarButtonClick;
        ManagementCenter.OnEntityBuilt -= OnEntityBuilt;
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.IntroduceSchedule();
    }
}
