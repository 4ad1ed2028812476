/// <summary>
/// Inventory keyed by item id string, where items are added or removed by count through a catalog
/// entry or a raw id, and queried by id or id prefix.
/// </summary>
public interface IInventoryModel {
    int GetItemCount(string id);
    void AddItem(CatalogItemData catalogItem, int count);
    bool HasItemPrefix(string prefix);
    bool HasItem(CatalogItemData catalogItem);
    bool HasItem(string id);
    void RemoveItem(CatalogItemData catalogItem, int count);
    void RemoveItem(string id, int count);
}
