/*
 * Picks a random attraction for a guest, favouring the ones that currently earn the most.
 * Attractions that can be entered, other than the excluded one, are sorted by income from highest
 * to lowest. The top entries get the "most profitable" weight and the rest get the default weight.
 * The weighted list is then handed to RandomUtils.WeightedRandom.
 */
using System.Collections.Generic;
using System.Linq;

namespace Guests.AI
{
    public class WeightedAttractionPicker
    {
        private readonly MapEntities entities;
        private readonly IGuestSettings settings;
        /// <summary>
        /// Reused scratch list that is cleared at the start of each call, so its contents are only
        /// meaningful during one TryGetAttraction call.
        /// </summary>
        private readonly List<WeightedEntity> weightedEntities = new List<WeightedEntity>(8);

        public WeightedAttractionPicker(MapEntities entities, IGuestSettings settings)
        {
            this.entities = entities;
            this.settings = settings;
        }

        public bool TryGetAttraction(out IGuestInteractable interactable, IGuestInteractable except)
        {
            // The except check compares references, so only that exact interaction manager is
            // skipped.
            var orderedAttractions = entities.Attractions
                                             .Where(x => x.GuestInteractionManager.IsAvailableToEnter && x.GuestInteractionManager != except)
                                             .OrderByDescending(x => x.CurrentIncome);

            weightedEntities.Clear();
            {
                int counter = 0;
                foreach (var attraction in orderedAttractions)
                {
                    float weight = settings.DefaultWeight;
                    // For example, with MostProfitableCount 2 and incomes 50, 30, 20 and 10, the
                    // first two get MostProfitableWeight and the last two get DefaultWeight.
                    if (counter++ < settings.MostProfitableCount)
                    {
                        weight = settings.MostProfitableWeight;
                    }

                    weightedEntities.Add(new WeightedEntity(attraction.GuestInteractionManager, weight));
                }
            }
            
            // If no attraction passed the filter, the method returns false with a null
            // interactable instead of drawing from an empty list.
            if (weightedEntities.Count > 0)
            {
                interactable = RandomUtils.WeightedRandom(weightedEntities, x => x.Weight).Interactable;
                return true;
            }
            
            interactable = null;
            return false;
        }

        private readonly struct WeightedEntity
        {   
            public readonly IGuestInteractable Interactable;
            public readonly float Weight;

            public WeightedEntity(IGuestInteractable interactable, float weight)
            {
                Interactable = interactable;
                Weight = weight;
            }
        }
    }
}
