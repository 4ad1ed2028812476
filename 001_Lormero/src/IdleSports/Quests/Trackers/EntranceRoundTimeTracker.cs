/*
 * Quest that completes when the entrance's round-time upgrade level reaches the objective value.
 * The level is read live from the model, and it is re-evaluated on each round-time upgrade.
 */
using Lormero;
using UnityEngine;

namespace IdleSports.Quests.Trackers
{
    public class EntranceRoundTimeTracker : BaseQuestTracker
    {
        private readonly IMapEntranceModel model;
        
        /// <summary>
        /// The int is converted implicitly to Number when read.
        /// </summary>
        public override Number CurrentProgress => IntCurrentProgress;
        public override Number Goal => IntGoal;
        public override bool IsComplete => IntCurrentProgress >= IntGoal;
        public int IntCurrentProgress => model.RoundTimeLevel;
        public int IntGoal { get; }
        public override Sprite Icon { get; }
        public override Color IconBackgroundColor { get; }

        public EntranceRoundTimeTracker(QuestData data, IMapEntranceModel model, Sprite icon, Color iconBackgroundColor)
        {
            // The objective is truncated to an int goal, so a value of 5.9 requires level 5.
            IntGoal = (int)data.ObjectiveValue;
            this.model = model;
            Icon = icon;
            IconBackgroundColor = iconBackgroundColor;
        }

        protected override void AddListeners() { model.OnRoundTimeUpgrade += EvaluateProgress; }
        protected override void RemoveListeners() { model.OnRoundTimeUpgrade -= EvaluateProgress; }
    }
}
