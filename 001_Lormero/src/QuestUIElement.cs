/*
 * One quest row driven by a manual state machine with in-progress and completed states. Setup
 * stores the quest and writes its title and description into every state. SetInProgressState or
 * SetCompletedState then switches the visible state and fills in its progress and icon. Clicks on
 * the in-progress state are raised again as OnQuestClick with the quest's id.
 */
using System;
using UnityEngine;

public class QuestUIElement : MonoBehaviour
{
    public event Action<int> OnQuestClick;

    public IActiveQuestModel Quest { get; private set; }

    private readonly ManualStateMachine<QuestUIElementState> stateMachine = new ManualStateMachine<QuestUIElementState>();

    void Awake()
    {
        if (!stateMachine.Initialized)
        {
            stateMachine.Setup(transform);
        }

        AddListeners();
    }

    public void Setup(IActiveQuestModel quest)
    {
        // Setup can be called before Awake has run, so the state machine is prepared here too; the
        // Initialized check keeps it from being set up twice.
        if (!stateMachine.Initialized)
        {
            stateMachine.Setup(transform);
        }

        Quest = quest;

        foreach (QuestUIElementState state in stateMachine.States)
        {
            state.Initialize(quest.Title, quest.Description);
        }
    }

    public void SetCompletedState(string progressText, Sprite icon, Color backgroundColor)
    {
        var completedState = stateMachine.ChangeState<QuestUIElementStateCompleted>();

        // A ratio of 1 fills the bar completely.
        completedState.SetProgress(1, progressText);
        completedState.SetIcon(icon, backgroundColor);
    }

    public void SetInProgressState(float ratio, string progressText, string rewardText, bool rewardAvailable, Sprite icon, Color backgroundColor)
    {
        var inProgressState = stateMachine.ChangeState<QuestUIElementStateInProgress>();

        inProgressState.Setup(rewardText);
        inProgressState.Interactable = rewardAvailable;
        inProgressState.SetProgress(ratio, progressText);
        inProgressState.SetIcon(icon, backgroundColor);
    }

    public void UpdateProgress(float ratio, string progressText)
    {
        // Always targets the in-progress state, whatever state is currently shown.
        stateMachine.GetState<QuestUIElementStateInProgress>().SetProgress(ratio, progressText);
    }

    private void AddListeners()
    {
        stateMachine.GetState<QuestUIElementStateInProgress>().OnClick += RaiseOnQuestClick;
    }

    private void RaiseOnQuestClick()
    {
        OnQuestClick(Quest.Id);
    }
}
