using System.Linq;

/// <summary>
/// Owned items and their counts, kept in the save's inventory data.
/// </summary>
public class InventoryModel : IInventoryModel
{
    private readonly InventoryData data;

    public InventoryModel(InventoryData data)
    {
        this.data = data;
    }

    public int GetItemCount(string id)
    {
        return data.Items.TryGetValue(id, out int count) ? count : 0;
    }

    public void AddItem(CatalogItemData catalogItem, int count)
    {
        data.Items[catalogItem.Id] = GetItemCount(catalogItem.Id) + count;
    }

    public bool HasItemPrefix(string prefix)
    {
        return data.Items.Any(x => x.Key.StartsWith(prefix) && x.Value > 0);
    }

    public bool HasItem(CatalogItemData catalogItem)
    {
        return HasItem(catalogItem.Id);
    }

    public bool HasItem(string id)
    {
        return GetItemCount(id) > 0;
    }

    public void RemoveItem(CatalogItemData catalogItem, int count)
    {
        RemoveItem(catalogItem.Id, count);
    }

    /// <summary>
    /// An item whose count drops to zero or below leaves the inventory.
    /// </summary>
    public void RemoveItem(string id, int count)
    {
        int remaining = GetItemCount(id) - count;
        if (remaining > 0)
        {
            data.Items[id] = remaining;
        }
        else
        {
            data.Items.Remove(id);
        }
    }
}
