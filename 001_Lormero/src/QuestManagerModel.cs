/*
 * Keeps one tracked quest per category of the quest settings and passes the events of those quests
 * on by quest id. EvaluateTrackedQuests rebuilds the whole tracked list. It runs on Initialize, on
 * each settings update and after each granted reward. Each rebuild disposes the old quest objects,
 * asks the factory for new ones and subscribes to them before they start tracking. Callers read
 * TrackedQuests and the two flags, and react to the events.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Tracks one quest per category: the first one whose reward is not yet claimed, or the last one
/// once all of the category are claimed.
/// </summary>
public class QuestManagerModel : IDisposable
{
    public event Action OnTrackedQuestsUpdated;
    public event Action OnInteraction;
    public event Action<int> OnQuestProgress;
    public event Action<int> OnQuestProgressCompleted;
    public event Action<AbsoluteCurrency> OnQuestRewarded;

    public IReadOnlyList<IActiveQuestModel> TrackedQuests => trackedQuests;
    public bool AnyRewardAvailable => trackedQuests.Any(x => x.IsRewardAvailable);
    public bool HasRemainingRequirements => trackedQuests.Any(x => !x.IsRequirementComplete);

    /// <summary>
    /// The 40 is only a starting capacity; the list is cleared and refilled on every evaluation.
    /// </summary>
    private readonly List<IActiveQuestModel> trackedQuests = new List<IActiveQuestModel>(40);
    private readonly QuestProgressData data;
    private readonly IQuestSettings settings;
    private readonly IActiveQuestFactory questFactory;

    public QuestManagerModel(QuestProgressData data, IQuestSettings settings, IActiveQuestFactory questFactory)
    {
        this.data = data;
        this.settings = settings;
        this.questFactory = questFactory;

        // The constructor subscribes but builds nothing, so the list stays empty until Initialize
        // runs; Dispose removes this subscription.
        settings.OnUpdate += EvaluateTrackedQuests;
    }

    public void Initialize()
    {
        EvaluateTrackedQuests();
    }

    public void Interact()
    {
        OnInteraction?.Invoke();
    }

    public bool IsQuestComplete(int id)
    {
        return data.CompletedQuestIds.Contains(id);
    }

    public void GrantReward(int id)
    {
        // Only tracked quests can be rewarded: an unknown id or a reward not yet available returns
        // without raising any event.
        IActiveQuestModel quest = trackedQuests.FirstOrDefault(x => x.Id == id);
        if (quest == null || !quest.IsRewardAvailable)
        {
            return;
        }

        // The reward is read before GrantReward and before the re-evaluation that disposes this
        // quest, so OnQuestRewarded carries this quest's amount.
        AbsoluteCurrency reward = quest.Reward;
        quest.GrantReward();
        OnQuestRewarded?.Invoke(reward);
        // Rebuilds the list so that, once this quest's id counts as complete, its category moves
        // on to its next quest.
        EvaluateTrackedQuests();
    }

    private void EvaluateTrackedQuests()
    {
        // Handlers come off before disposal so a disposed quest can no longer reach this model's
        // events.
        foreach (IActiveQuestModel quest in trackedQuests)
        {
            RemoveQuestListeners(quest);
            quest.Dispose();
        }

        trackedQuests.Clear();

        // The groups and their quests keep the settings order. With category quests 1, 2 and 3 and
        // only 1 complete, quest 2 is tracked; with all three complete, quest 3 stays tracked. A
        // null from the factory leaves that category untracked.
        IEnumerable<IActiveQuestModel> quests = settings.Quests
            .GroupBy(x => x.CategoryId)
            .Select(x => x.FirstOrDefault(quest => !IsQuestComplete(quest.Id)) ?? x.Last())
            .Select(questFactory.Create)
            .Where(x => x != null);

        trackedQuests.AddRange(quests);

        // Listeners go on before StartTracking, so progress raised while tracking starts is still
        // forwarded.
        foreach (IActiveQuestModel quest in trackedQuests)
        {
            AddQuestListeners(quest);
            quest.StartTracking();
        }

        OnTrackedQuestsUpdated?.Invoke();
    }

    private void AddQuestListeners(IActiveQuestModel quest)
    {
        quest.OnQuestProgress += HandleQuestProgress;
        quest.OnQuestCompleted += HandleQuestCompleted;
        quest.OnRequirementCompleted += HandleRequirementCompleted;
    }

    private void RemoveQuestListeners(IActiveQuestModel quest)
    {
        quest.OnQuestProgress -= HandleQuestProgress;
        quest.OnQuestCompleted -= HandleQuestCompleted;
        quest.OnRequirementCompleted -= HandleRequirementCompleted;
    }

    private void HandleQuestProgress(IActiveQuestModel quest)
    {
        OnQuestProgress?.Invoke(quest.Id);
    }

    private void HandleQuestCompleted(IActiveQuestModel quest)
    {
        OnQuestProgressCompleted?.Invoke(quest.Id);
    }

    /// <summary>
    /// A finished requirement only signals the update; the tracked list is not rebuilt here.
    /// </summary>
    private void HandleRequirementCompleted(IActiveQuestModel quest)
    {
        OnTrackedQuestsUpdated?.Invoke();
    }

    public void Dispose()
    {
        // Unsubscribing first means a later settings update cannot rebuild a list that is being
        // torn down.
        settings.OnUpdate -= EvaluateTrackedQuests;
        foreach (IActiveQuestModel quest in trackedQuests)
        {
            RemoveQuestListeners(quest);
            quest.Dispose();
        }

        trackedQuests.Clear();
    }
}
