/*
 * Quest tracker that reports the number of attractions built against a goal, exposing both values
 * as Number together with an icon and a background colour supplied by the caller. Progress is read
 * live from the management center, and each entity-built event triggers a progress check.
 */
using IdleSports.Api;
using Lormero;
using UnityEngine;

namespace IdleSports.Quests.Trackers
{
  public class ReachStadiumTracker : BaseQuestTracker
  {
    public override Number CurrentProgress => IntCurrentProgress;
    public override Number Goal => IntGoal;
    /// <summary>
    /// Compares the int forms directly. With an ObjectiveValue of 4 and 4 attractions built,
    /// progress reads 4 of 4 and the quest is complete.
    /// </summary>
    public override bool IsComplete => IntCurrentProgress >= IntGoal;

    public int IntGoal { get; }
    public int IntCurrentProgress => managementCenter.TotalAttractionsBuilt;
    public override Sprite Icon { get; }
    public override Color IconBackgroundColor { get; }

    private readonly IManagementCenterModel managementCenter;

    public ReachStadiumTracker(QuestData data, IManagementCenterModel managementCenter, Sprite icon,
      Color backgroundColor)
    {
      IntGoal = (int)data.ObjectiveValue;
      this.managementCenter = managementCenter;
      Icon = icon;
      IconBackgroundColor = backgroundColor;
    }

    protected override void AddListeners()
    {
      managementCenter.OnEntityBuilt += EvaluateProgress;
    }

    protected override void RemoveListeners()
    {
      managementCenter.OnEntityBuilt -= EvaluateProgress;
    }

    /// <summary>
    /// Using the same method group in both += and -= is what lets RemoveListeners detach this
    /// handler.
    /// </summary>
    private void EvaluateProgress(WorkstationId _)
    {
      EvaluateProgress();
    }
  }
}
