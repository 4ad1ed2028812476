/*
 * Picks the grandstand mesh from seating capacity, with one mesh step per three seats, and
 * re-evaluates it when capacity is upgraded or the attraction is built; an unbuilt grandstand uses
 * mesh 0.
 */
using UnityEngine;

public class GrandstandEvolutionController : MeshEvolutionController
{
    /// <summary>
    /// A float, so the division in CurrentIndex is not truncated before it is rounded up.
    /// </summary>
    const float SEATINGS_PER_LEVEL = 3;

    private readonly IMapAttractionModel model;

    protected override int CurrentIndex
    {
        get
        {
            if (!model.IsEntityBuilt)
            {
                return 0;
            }
            // Rounds up: capacity 3 gives index 1, capacity 4 gives 1.33 and so index 2, capacity
            // 0 gives 0.
            return Mathf.CeilToInt(model.CurrentCapacity / SEATINGS_PER_LEVEL);
        }
    }

    public GrandstandEvolutionController(IMapAttractionModel model, GrandstandView view) : base(view)
    {
        this.model = model;
    }

    protected override void AddListeners()
    {
        model.OnCapacityUpgrade += EvaluateMesh;
        model.OnAttractionBuilt += EvaluateMesh;
    }

    protected override void RemoveListeners()
    {
        model.OnCapacityUpgrade -= EvaluateMesh;
        model.OnAttractionBuilt -= EvaluateMesh;
    }
}
