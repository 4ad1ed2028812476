/// <summary>
/// Reserves, repositions and clears grandstand places for attraction entities.
/// </summary>
public interface IGrandstandModel
{
    void Reserve(IAttractionEntity entity);
    void Reposition(IAttractionEntity entity);
    void Clear();
}
