/*
 * Quest that completes once a specific map becomes available. Progress is binary, showing 0 of 1
 * until the map is available and 1 of 1 afterwards. The tracker has no icon, and it re-checks on
 * every map unlock.
 */
using Lormero;
using UnityEngine;

namespace IdleSports.Quests.Trackers
{
    public class ReachCityTracker : BaseQuestTracker
    {
        private readonly MapId targetMap;
        private readonly IManagementCenterModel managementCenter;

        public override Number CurrentProgress => IsComplete ? Number.One : Number.Zero;
        public override Number Goal => Number.One;
        public override bool IsComplete => managementCenter.IsAvailable(targetMap);
        public override Sprite Icon => null;
        public override Color IconBackgroundColor => default(Color);

        public ReachCityTracker(QuestData data, IManagementCenterModel managementCenter)
        {
            // The objective is first cast to int and then to MapId, so a value of 4.0 targets
            // MapId 4.
            targetMap = (MapId)(int)data.ObjectiveValue;
            this.managementCenter = managementCenter;
        }

        protected override void AddListeners() { managementCenter.OnNewMapUnlock += EvaluateProgress; }
        protected override void RemoveListeners() { managementCenter.OnNewMapUnlock -= EvaluateProgress; }
        /// <summary>
        /// Ignores which map was unlocked and asks the management centre whether the target map is
        /// available.
        /// </summary>
        private void EvaluateProgress(MapId mapId) { EvaluateProgress(); }
    }
}
