/// <summary>
/// Mesh evolution for the entrance: CurrentIndex is fixed at 0, so only the first asset path is
/// loaded, and no listeners are added.
/// </summary>
public class EntranceEvolutionController : MeshEvolutionController
{
    public EntranceEvolutionController(MapEntityView view) : base(view)
    {
    }

    protected override int CurrentIndex => 0;

    protected override void AddListeners()
    {
    }

    protected override void RemoveListeners()
    {
    }
}
