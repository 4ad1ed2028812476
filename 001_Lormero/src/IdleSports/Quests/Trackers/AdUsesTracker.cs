/*
 * Quest that completes after the ad placement has been used a set number of times. The use count
 * is read live from the model on every query, and it is re-evaluated each time the model grants a
 * reward.
 */
using Lormero;
using UnityEngine;

namespace IdleSports.Quests.Trackers
{
    public class AdUsesTracker : BaseQuestTracker
    {
        private readonly IAdPlacementModel model;

        /// <summary>
        /// Progress and goal are stored as ints and wrapped in Number only when read, so the
        /// completion check never goes through Number.
        /// </summary>
        public override Number CurrentProgress => new Number(IntCurrentProgress, 0L);
        public override Number Goal => new Number(IntGoal, 0L);
        public override bool IsComplete => IntCurrentProgress >= IntGoal;
        public int IntCurrentProgress => model.UseCount;
        public int IntGoal { get; }
        public override Sprite Icon { get; }
        public override Color IconBackgroundColor { get; }

        public AdUsesTracker(QuestData data, IAdPlacementModel model, Sprite sprite, Color backgroundColor)
        {
            this.model = model;
            // The cast to int truncates a fractional objective, so 3.7 becomes a goal of 3.
            IntGoal = (int)data.ObjectiveValue;
            
            Icon = sprite;
            IconBackgroundColor = backgroundColor;
        }

        protected override void AddListeners() { model.OnRewardGranted += EvaluateProgress; }
        protected override void RemoveListeners() { model.OnRewardGranted -= EvaluateProgress; }
    }
}
