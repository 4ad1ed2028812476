/*
 * Keeps the quests button's notification dot in step with the quest model and forwards clicks to
 * it. The dot is re-evaluated at construction and whenever a quest completes or the tracked quests
 * change. It is shown only when a reward is available and the quests-unlock tutorial step is
 * complete or in progress.
 */
using System;
using Zaldetro.Analytics;

public class OpenQuestsButtonUIController : IDisposable
{
    private readonly QuestManagerModel model;
    private readonly OpenQuestsButton view;
    private readonly ITutorialStepStateProvider tutorialStepState;

    public OpenQuestsButtonUIController(QuestManagerModel model, OpenQuestsButton view, ITutorialStepStateProvider tutorialStepState)
    {
        this.model = model;
        this.view = view;
        this.tutorialStepState = tutorialStepState;
        this.model.OnQuestProgressCompleted += EvaluateNotification;
        this.model.OnTrackedQuestsUpdated += EvaluateNotification;
        this.view.OnClick += OnClickHandler;
        
        // Evaluated once here so the dot is correct before any model event arrives.
        EvaluateNotification();
    }

    /// <summary>
    /// Adapts events that carry an int id; the id is not used.
    /// </summary>
    private void EvaluateNotification(int id) => EvaluateNotification();

    public void EvaluateNotification()
    {
        bool anyRewardReadyToBeClaimed = model.AnyRewardAvailable;

        // Before the quests-unlock step has started, the dot stays hidden even with rewards
        // pending.
        if (!tutorialStepState.IsStepComplete(TutorialStepId.QuestsUnlock) &&
            !tutorialStepState.IsStepInProgress(TutorialStepId.QuestsUnlock))
        {
            anyRewardReadyToBeClaimed = false;
        }
        
        view.SetNotificationActive(anyRewardReadyToBeClaimed);
    }

    private void OnClickHandler()
    {
        model.Interact();
        
        UnityEngine.Debug.Log("dev------打开任务--");
        ZaldetroAnalytics.Event("task_display");
    }

    public void Dispose()
    {
        model.OnQuestProgressCompleted -= EvaluateNotification;
        model.OnTrackedQuestsUpdated -= EvaluateNotification;
        view.OnClick -= OnClickHandler;
    }
}
