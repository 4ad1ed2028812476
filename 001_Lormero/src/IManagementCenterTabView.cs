/// <summary>
/// Tab view identified by ManagementCenterTabId, with Open and Close calls.
/// </summary>
public interface IManagementCenterTabView {
    ManagementCenterTabId Id { get; }

    void Open();
    void Close();
}
