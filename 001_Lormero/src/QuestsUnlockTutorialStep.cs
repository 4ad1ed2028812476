/*
 * Locks the quests button until the FinalExplanation tutorial step is complete, checking once on
 * entry and otherwise listening for step completions. Unlocking marks the step started, lights the
 * button and waits for a click, which schedules the companion's quests speech and ends the step
 * when that speech finishes.
 */
using UnityEngine;

public class QuestsUnlockTutorialStep : DynamicGameContextTutorialStep
{
    private readonly LocalizedText firstSpeech = new LocalizedText("Main/tutorial_helper_quests");
    private readonly LocalizedText lockedSpeech = new LocalizedText("Main/tutorial_helper_locked_generic");

    private OpenQuestsButton QuestButton => GameSession.UIManager.PersistentUI.OpenQuestsButton;

    public override void OnStart()
    {
        base.OnStart();
        // Attached in OnStart, before the game context may be ready, so padlock clicks get the
        // locked speech from the beginning; it is removed only in OnLeave.
        QuestButton.OnPadlockClick += OnPadlockClick;
    }

    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();

        QuestButton.SetLockedState();

        if (GameSession.TutorialModel.IsStepComplete(TutorialStepId.FinalExplanation))
        {
            OnStepStart();
            return;
        }

        GameSession.TutorialModel.OnStepCompleted += OnStepCompleted;
    }

    private void OnStepCompleted(TutorialStepId id)
    {
        // Completions of every other step are ignored; the listener stays attached until OnLeave.
        if (id != TutorialStepId.FinalExplanation)
        {
            return;
        }

        OnStepStart();
    }

    private void OnStepStart()
    {
        StartStep();
        QuestButton.GlowEnabled = true;
        QuestButton.SetUnlockedState();
        QuestButton.OnClick += OnQuestButtonClick;

        // The notification check on the quests button is deferred through DelayCall instead of
        // running right after unlocking.
        this.DelayCall(null, GameSession.ActiveContext.QuestManager.OpenQuestsButtonController.EvaluateNotification);
    }

    private void OnQuestButtonClick()
    {
        Debug.Log("tut----------------------OnQuestButtonClick-------------------");
        // Detached first so a second click does not schedule the speech again.
        QuestButton.OnClick -= OnQuestButtonClick;

        CompanionManager.ScheduleExecution(this, x => x.ShowSmall(StepId, CompanionAnchor.BotLeft, firstSpeech, End));
        Zaldetro.Analytics.ZaldetroAnalytics.SetUserGuideByStep("8_task_guide");
        Debug.Log("tut----------------------8_task_guide-------------------");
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

        QuestButton.GlowEnabled = false;
        QuestButton.OnClick -= OnQuestButtonClick;
        QuestButton.OnPadlockClick -= OnPadlockClick;

        GameSession.TutorialModel.OnStepCompleted -= OnStepCompleted;
    }

    public override void EndStepAnalytics()
    {
        AnalyticsManager.Instance.IntroduceQuests();
    }
}
