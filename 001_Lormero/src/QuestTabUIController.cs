/*
 * Controls the quest tab. It lists the tracked quests whose requirements are met, fills each row
 * with its progress and reward state, and updates rows as the model reports progress. SetView must
 * run before Enable, which rebuilds the view and then subscribes to model events; Disable only
 * unsubscribes. A claim goes through the model, and the model's reward event drives the earn
 * animation. A claim also sets a session flag that QuestUIController reads when the window closes.
 */
using System;
using System.Linq;
using Zaldetro.Analytics;
using Lormero;
using UnityEngine;

public class QuestTabUIController : IQuestTabUIController, IDisposable
{
    public QuestTabId Id => QuestTabId.Quests;

    private readonly QuestManagerModel model;
    private readonly IEarnItemFeedback itemFeedback;
    private QuestTabUIView view;

    public QuestTabUIController(QuestManagerModel model, IEarnItemFeedback itemFeedback)
    {
        this.model = model;
        this.itemFeedback = itemFeedback;
    }

    public void SetView(QuestTabUIView view)
    {
        this.view = view;
        AddViewListeners();
    }

    public void Enable()
    {
        // Syncing before subscribing means the view starts from the current state, and later
        // events only patch it.
        SyncView();
        AddListeners();
        view.Open();
    }

    public void Disable()
    {
        RemoveListeners();
    }

    private void HandleQuestRewarded(AbsoluteCurrency reward)
    {
        itemFeedback.Show(CurrencyInfo.FromAbsoluteCurrency(reward));
    }

    private void SyncView()
    {
        // Highest progress comes first, with ties ordered by category: ratios 0.9, 0.5 in category
        // 2 and 0.5 in category 1 are listed as 0.9, then category 1, then category 2.
        IActiveQuestModel[] quests = model.TrackedQuests
            .Where(x => x.IsRequirementComplete)
            .OrderByDescending(x => x.ProgressRatio)
            .ThenBy(x => x.CategoryId)
            .ToArray();

        view.Initialize(quests);
        view.SetMissingRequirementsActive(model.HasRemainingRequirements);

        foreach (var questUI in view.QuestUIs)
        {
            IActiveQuestModel quest = questUI.Quest;
            string progressText = GetProgressText(quest.CurrentProgress, quest.Goal);

            // Completion is checked on the model by id, not on the quest object.
            if (model.IsQuestComplete(quest.Id))
            {
                questUI.SetCompletedState(progressText, quest.Icon, quest.BackgroundColor);
            }
            else
            {
                questUI.SetInProgressState(quest.ProgressRatio, progressText, quest.Reward.ToEmojiString(), quest.IsRewardAvailable, quest.Icon, quest.BackgroundColor);
            }
        }
    }

    private string GetProgressText(Number current, Number goal)
    {
        return current.ToNiceString(true, "0") + "/" + goal.ToNiceString(true, "0");
    }

    private void HandleQuestClick(int questId)
    {
        // Clicks during the earn animation are ignored, so no reward can be claimed while the
        // previous one is still showing.
        if (itemFeedback.IsAnimating)
        {
            return;
        }

        model.GrantReward(questId);
        Debug.Log("kdl-----领取任务---------");
        ZaldetroAnalytics.Event("task_rewarded");
        ApplicationSession.IsPickUpQuestRewards = true;
    }

    private void AddViewListeners()
    {
        view.OnQuestClick += HandleQuestClick;
    }

    private void RemoveViewListeners()
    {
        if (view != null)
        {
            view.OnQuestClick -= HandleQuestClick;
        }
    }

    private void AddListeners()
    {
        model.OnTrackedQuestsUpdated += SyncView;
        model.OnQuestProgress += HandleQuestProgress;
        model.OnQuestRewarded += HandleQuestRewarded;
      
    }

    private void RemoveListeners()
    {
        model.OnQuestProgress -= HandleQuestProgress;
        model.OnTrackedQuestsUpdated -= SyncView;
        model.OnQuestRewarded -= HandleQuestRewarded;
    }

    private void HandleQuestProgress(int questId)
    {
        QuestUIElement uiInstance = view.QuestUIs.FirstOrDefault(x => x.Quest.Id == questId);

        // Progress for a quest without a row, such as one filtered out for unmet requirements, is
        // skipped.
        if (uiInstance == null)
        {
            return;
        }

        IActiveQuestModel quest = uiInstance.Quest;
        uiInstance.UpdateProgress(quest.ProgressRatio, GetProgressText(quest.CurrentProgress, quest.Goal));
    }

    public void Dispose()
    {
        RemoveListeners();
        RemoveViewListeners();
    }
}
