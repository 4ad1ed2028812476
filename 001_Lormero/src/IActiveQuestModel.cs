/*
 * Disposable active quest exposing display data, a currency reward, and progress as current value,
 * goal and ratio. The completion, progress and requirement events pass the quest itself, so one
 * handler can serve several quests. GrantReward sits beside IsRewardAvailable and a parameterless
 * OnRewardGranted event.
 */
using Lormero;
using System;
using UnityEngine;

public interface IActiveQuestModel : IDisposable
{
    event Action<IActiveQuestModel> OnQuestCompleted;
    event Action<IActiveQuestModel> OnQuestProgress;
    event Action<IActiveQuestModel> OnRequirementCompleted;
    event Action OnRewardGranted;
    
    int Id { get; }
    string Title { get;  }
    string Description { get;  }
    Sprite Icon { get; }
    Color BackgroundColor { get; }
    AbsoluteCurrency Reward { get;}
    float ProgressRatio { get; }
    Number CurrentProgress { get; }
    Number Goal { get; }
    QuestCategoryId CategoryId { get; }
    bool IsRewardAvailable { get; }
    bool IsRequirementComplete { get; }
    void StopTracking();
    void StartTracking();
    public void GrantReward();
}
