/// <summary>
/// Entrance tab view with an id that opens and closes.
/// </summary>
public interface IEntranceTabView
{
    EntranceTabId Id { get; }
    void Open();
    void Close();
}
