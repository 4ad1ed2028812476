/*
 * Requirement that is met once enough maps are available. It re-checks on every map unlock through
 * an adapter that drops the event's MapId argument.
 */
using System.Linq;

namespace IdleSports.Quests.Requirements
{
    public class CityBuiltRequirement : BaseRequirementTracker
    {
        private readonly int goal;
        private readonly IManagementCenterModel managementCenter;

        public override RequirementId Id => RequirementId.CityBuiltRequirement;
        public override bool IsComplete => AvailableMapCount >= goal;
        /// <summary>
        /// Counts map keys at or below the highest available one. For example, with keys 1 to 5 and
        /// HighestAvailableMap 3, the count is 3, which meets a goal of 3.
        /// </summary>
        private int AvailableMapCount => managementCenter.Maps.Count(x => x.Key <= managementCenter.HighestAvailableMap);

        public CityBuiltRequirement(int goal, IManagementCenterModel managementCenter)
        {
            this.goal = goal;
            this.managementCenter = managementCenter;
        }

        protected override void AddListeners()
        {
            managementCenter.OnNewMapUnlock += EvaluateProgress;
        }

        protected override void RemoveListeners()
        {
            managementCenter.OnNewMapUnlock -= EvaluateProgress;
        }

        /// <summary>
        /// Matches the OnNewMapUnlock signature. The unlocked id itself is ignored because the
        /// whole count is recomputed.
        /// </summary>
        private void EvaluateProgress(MapId id) { EvaluateProgress(); }
    }
}
