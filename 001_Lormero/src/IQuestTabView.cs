/// <summary>
/// Quest tab view identified by QuestTabId, with Open and Close calls.
/// </summary>
public interface IQuestTabView {
    QuestTabId Id { get; }

    void Open();
    void Close();
}
