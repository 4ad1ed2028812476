/// <summary>
/// Attraction tab view with an id that can be opened and closed.
/// </summary>
public interface IAttractionTabView
{
    AttractionTabId Id { get; }
    void Open();
    void Close();
}
