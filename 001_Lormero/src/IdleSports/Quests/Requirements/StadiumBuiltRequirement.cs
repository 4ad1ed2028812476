/*
 * Requirement that is met when the management centre's total count of built attractions reaches
 * the goal. It re-checks on every OnEntityBuilt event, and StartTracking covers counts that are
 * already high enough.
 */
namespace IdleSports.Quests.Requirements
{
    public class StadiumBuiltRequirement : BaseRequirementTracker
    {
        private readonly int goal;
        private readonly IManagementCenterModel managementCenter;

        public override RequirementId Id => RequirementId.StadiumBuiltRequirement;
        public override bool IsComplete => managementCenter.TotalAttractionsBuilt >= goal;

        public StadiumBuiltRequirement(int goal, IManagementCenterModel managementCenter)
        {
            this.goal = goal;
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
        /// Adapter for OnEntityBuilt. The WorkstationId is unused because completion depends only
        /// on the running total.
        /// </summary>
        private void EvaluateProgress(WorkstationId id) { EvaluateProgress(); }
    }
}
