using Lormero;
using UnityEngine;

namespace IdleSports.Quests.Trackers
{
    /// <summary>
    /// Quest that completes when an attraction's income level reaches the objective value. It is
    /// re-evaluated on each income upgrade of that one model.
    /// </summary>
    public class IncomeLevelTracker : BaseQuestTracker
    {
        private readonly IMapAttractionModel model;
        
        public override Number CurrentProgress => IntCurrentProgress;
        public override Number Goal => IntGoal;
        public override bool IsComplete => IntCurrentProgress >= IntGoal;
        /// <summary>
        /// Read live from the model, so the value is current even between upgrade events.
        /// </summary>
        public int IntCurrentProgress => model.IncomeLevel;
        public int IntGoal { get; }
        public override Sprite Icon { get; }
        public override Color IconBackgroundColor { get; }

        public IncomeLevelTracker(QuestData data, IMapAttractionModel model, Sprite icon, Color iconColorBackground)
        {
            // The truncating cast makes a fractional objective round down.
            IntGoal = (int)data.ObjectiveValue;
            this.model = model;
            Icon = icon;
            IconBackgroundColor = iconColorBackground;
        }

        protected override void AddListeners() { model.OnIncomeUpgrade += EvaluateProgress; }
        protected override void RemoveListeners() { model.OnIncomeUpgrade -= EvaluateProgress; }
    }
}
