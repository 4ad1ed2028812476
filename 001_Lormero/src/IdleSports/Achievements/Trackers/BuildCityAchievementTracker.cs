/*
 * Completes the achievement once the management center reports the target map as available, and
 * rechecks after every new map unlock, whichever map it was.
 */
using IdleSports.Api;
using Lormero;
using UnityEngine;

namespace IdleSports.Achievements.Trackers
{
  public class BuildCityAchievementTracker : BaseAchievementTracker
  {
    public override bool IsComplete => managementCenter.IsAvailable(targetMap);

    private readonly MapId targetMap;
    private readonly IManagementCenterModel managementCenter;

    /// <summary>
    /// The objective value is truncated to int before the shift, so an ObjectiveValue of 1 gives
    /// MapId 0, the enum's first member.
    /// </summary>
    public BuildCityAchievementTracker(AchievementData data, IManagementCenterModel managementCenter)
    {
      /*
       * Data value is a 1 based value of MapId,
       * the offset in enum needs to be adjusted
       */
      targetMap = (MapId)((int)data.ObjectiveValue - 1);
      this.managementCenter = managementCenter;
    }

    #region Listeners

    protected override void AddListeners()
    {
      managementCenter.OnNewMapUnlock += EvaluateProgress;
    }

    protected override void RemoveListeners()
    {
      managementCenter.OnNewMapUnlock -= EvaluateProgress;
    }

    /// <summary>
    /// Adapts the MapId-taking unlock event to the parameterless check. The unlocked map is ignored
    /// because IsComplete queries the target map directly.
    /// </summary>
    private void EvaluateProgress(MapId _)
    {
      EvaluateProgress();
    }

    #endregion
  }
}
