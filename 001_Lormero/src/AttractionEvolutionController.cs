/// <summary>
/// Chooses which mesh an attraction shows: index 0 until it is built, then one past the current
/// bonus-level index. Only a bonus level being reached re-evaluates the mesh; the built event alone
/// leaves it unchanged.
/// </summary>
public class AttractionEvolutionController : MeshEvolutionController
{
    protected readonly IMapAttractionModel model = null;

    protected override int CurrentIndex
    {
        get
        {
            if (!model.IsEntityBuilt)
            {
                return 0;
            }

            // Index 0 is kept for the unbuilt state, so BonusIndex 0 shows mesh 1 and BonusIndex 2
            // shows mesh 3.
            return model.BonusLevelInterval.BonusIndex + 1;
        }
    }

    public AttractionEvolutionController(IMapAttractionModel model, MapEntityView view) : base(view)
    {
        this.model = model;
    }

    protected void HandleEntityBuilt()
    {
        // Do nothing. Wait for bonus level reached event (EvaluateMesh). Consider first bonus level to show the correct mesh.
    }

    protected override void AddListeners()
    {
        model.OnBonusLevelReached += EvaluateMesh;
        model.OnAttractionBuilt += HandleEntityBuilt;
    }

    protected override void RemoveListeners()
    {
        model.OnBonusLevelReached -= EvaluateMesh;
        model.OnAttractionBuilt -= HandleEntityBuilt;
    }
}
