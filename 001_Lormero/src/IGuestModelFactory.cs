/// <summary>
/// Creates a guest model from map entities.
/// </summary>
public interface IGuestModelFactory
{
    IGuestModel Create(MapEntities mapEntities);
}
