/*
 * Tracks the highest income level across the management center's unlockable entities and completes
 * once that level reaches the goal. The level is seeded at construction, then refreshed by a full
 * scan whenever a subscribed entity reports an income upgrade. Subscriptions cover only the
 * entities enumerated when AddListeners runs.
 */
using System.Linq;
using IdleSports.Api;
using Lormero;

namespace IdleSports.Achievements.Trackers
{
  public class UpgradeStadiumAchievementTracker : BaseAchievementTracker
  {
    public override bool IsComplete => highestLevel >= goal;

    private readonly int goal;
    private readonly IManagementCenterModel managementCenter;
    /// <summary>
    /// Cached maximum that the scan only ever raises, never lowers; IsComplete reads this field
    /// rather than querying the entities.
    /// </summary>
    private int highestLevel;

    public UpgradeStadiumAchievementTracker(AchievementData data, IManagementCenterModel managementCenter)
    {
      goal = (int)data.ObjectiveValue;
      this.managementCenter = managementCenter;
      highestLevel = GetHighestLevel();
    }

    private int GetHighestLevel()
    {
      return managementCenter.UnlockableEntities
        .Select(x => x.IncomeLevel).MaxOrDefault();
    }

    protected override void AddListeners()
    {
      foreach (var attraction in managementCenter.UnlockableEntities)
      {
        attraction.OnIncomeUpgrade += HandleIncomeUpgrade;
      }
    }

    protected override void RemoveListeners()
    {
      foreach (var attraction in managementCenter.UnlockableEntities)
      {
        attraction.OnIncomeUpgrade -= HandleIncomeUpgrade;
      }
    }

    /// <summary>
    /// Rescans every entity because the event carries no data about which one upgraded. For
    /// example, with levels 2, 5 and 4 and highestLevel at 4, the field ends at 5.
    /// </summary>
    private void HandleIncomeUpgrade()
    {
      foreach (var attraction in managementCenter.UnlockableEntities)
      {
        var level = attraction.IncomeLevel;
        if (level >= highestLevel)
        {
          highestLevel = level;
        }
      }

      EvaluateProgress();
    }
  }
}
