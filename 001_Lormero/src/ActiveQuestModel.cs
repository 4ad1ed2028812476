/*
 * Ties one quest's progress tracker and unlock-requirement trackers to the UI and reward flow.
 * Tracker callbacks are re-raised as model events that carry this model, and a requirement event
 * is passed on only once all requirements hold. The reward can be claimed once requirements and
 * goal are both met. Claiming records the id in the shared QuestProgressData, and that record is
 * what blocks a second claim. Call StartTracking before expecting events; Dispose detaches
 * everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero;
using UnityEngine;

public class ActiveQuestModel : IActiveQuestModel
{
    public event Action<IActiveQuestModel> OnQuestCompleted;
    public event Action<IActiveQuestModel> OnQuestProgress;
    public event Action<IActiveQuestModel> OnRequirementCompleted;
    public event Action OnRewardGranted;

    public int Id => data.Id;
    public string Title => title;
    public string Description => description;
    public Sprite Icon => tracker.Icon;
    public Color BackgroundColor => tracker.IconBackgroundColor;
    /// <summary>
    /// The reward is converted to an absolute amount anew on every read, using
    /// currencyGenerationInfo.
    /// </summary>
    public AbsoluteCurrency Reward => data.Reward.AsAbsolute(currencyGenerationInfo);
    /// <summary>
    /// Both values are converted to int before a float division, and the result is clamped to 0..1.
    /// Example: progress 3 and goal 4 give 0.75; progress 6 and goal 4 give 1.5, which is clamped
    /// to 1.
    /// </summary>
    public float ProgressRatio => Mathf.Clamp01((float)(int)CurrentProgress / (int)Goal);
    public Number CurrentProgress => tracker.CurrentProgress;
    public Number Goal => tracker.Goal;
    public QuestCategoryId CategoryId => data.CategoryId;
    /// <summary>
    /// The CompletedQuestIds check keeps a quest whose reward was already granted from offering it
    /// again.
    /// </summary>
    public bool IsRewardAvailable => IsRequirementComplete && tracker.IsComplete && !progress.CompletedQuestIds.Contains(Id);
    /// <summary>
    /// True once every unlock requirement of the quest is met; a quest without requirements is
    /// unlocked from the start.
    /// </summary>
    public bool IsRequirementComplete => requirements.All(x => x.IsComplete);

    private readonly QuestData data;
    private readonly IQuestTracker tracker;
    private readonly IReadOnlyList<IRequirementTracker> requirements;
    private readonly QuestProgressData progress;
    private readonly ICurrencyGenerationInfo currencyGenerationInfo;
    private readonly LocalizedText title;
    private readonly LocalizedText description;

    public ActiveQuestModel(QuestData data, IQuestTracker tracker, IReadOnlyList<IRequirementTracker> requirements, QuestProgressData progress, ICurrencyGenerationInfo currencyGenerationInfo)
    {
        this.data = data;
        this.tracker = tracker;
        this.requirements = requirements;
        this.progress = progress;
        this.currencyGenerationInfo = currencyGenerationInfo;
        // Localized texts are built once here, not on each read of Title or Description.
        title = new LocalizedText(data.TitleTerm);
        description = new LocalizedText(data.DescriptionTerm);
    }

    public void StartTracking()
    {
        // Handlers are attached before any StartTracking call, so events raised while a tracker
        // starts are not lost. Requirement trackers start before the quest tracker.
        tracker.OnQuestProgress += HandleQuestProgress;
        tracker.OnQuestCompleted += HandleQuestCompleted;
        foreach (IRequirementTracker requirement in requirements)
        {
            requirement.OnRequirementCompleted += HandleRequirementCompleted;
            requirement.StartTracking();
        }

        tracker.StartTracking();
    }

    public void StopTracking()
    {
        // Handlers are detached before the trackers stop, so stopping raises nothing through this
        // model.
        tracker.OnQuestProgress -= HandleQuestProgress;
        tracker.OnQuestCompleted -= HandleQuestCompleted;
        tracker.StopTracking();
        foreach (IRequirementTracker requirement in requirements)
        {
            requirement.OnRequirementCompleted -= HandleRequirementCompleted;
            requirement.StopTracking();
        }
    }

    public void GrantReward()
    {
        Reward.Earn(CurrencyEarnSource.Quests);
        // Adding the id turns IsRewardAvailable false for this quest from then on, and the record
        // is kept in the shared progress data.
        progress.CompletedQuestIds.Add(Id);
        OnRewardGranted?.Invoke();
    }

    private void HandleQuestProgress()
    {
        OnQuestProgress?.Invoke(this);
    }

    private void HandleQuestCompleted()
    {
        OnQuestCompleted?.Invoke(this);
    }

    private void HandleRequirementCompleted()
    {
        // Each requirement reports on its own completion. The model event fires only when all of
        // them are met; with two requirements, the first completion raises nothing and the second
        // raises the event.
        if (IsRequirementComplete)
        {
            OnRequirementCompleted?.Invoke(this);
        }
    }

    public void Dispose()
    {
        // Dispose only stops tracking; it does not clear subscribers to this model's own events.
        StopTracking();
    }
}
