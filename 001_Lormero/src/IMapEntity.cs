/// <summary>
/// Marks anything that lives on the map: guests, attractions, the entrance, the management centre and
/// timed generators.
/// </summary>
public interface IMapEntity
{
}
