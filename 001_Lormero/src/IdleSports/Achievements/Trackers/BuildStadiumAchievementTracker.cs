/*
 * Completes when the running total of attractions built reaches the goal taken from the
 * achievement data, and rechecks after every entity-built event.
 */
using IdleSports.Api;
using Lormero;
using UnityEngine;

namespace IdleSports.Achievements.Trackers
{
  public class BuildStadiumAchievementTracker : BaseAchievementTracker
  {
    /// <summary>
    /// With an ObjectiveValue of 3, building the third attraction makes TotalAttractionsBuilt 3 and
    /// the check passes.
    /// </summary>
    public override bool IsComplete => managementCenter.TotalAttractionsBuilt >= goal;

    private readonly int goal;
    private readonly IManagementCenterModel managementCenter;

    public BuildStadiumAchievementTracker(AchievementData data, IManagementCenterModel managementCenter)
    {
      goal = (int)data.ObjectiveValue;
      this.managementCenter = managementCenter;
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
    /// Discards the built workstation's id because only the running total matters.
    /// </summary>
    private void EvaluateProgress(WorkstationId _)
    {
      EvaluateProgress();
    }
  }
}
