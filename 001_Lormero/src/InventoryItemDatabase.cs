/*
 * Resources database of inventory items, looked up by id.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class InventoryItemDatabase : ResourcesDatabase<InventoryItemDatabase>
{
    [SerializeField]
    private InventoryItemDatabaseEntry[] entries;

    public InventoryItemDatabaseEntry GetById(string id)
    {
        // First throws InvalidOperationException when no entry has this id.
        return entries.First((InventoryItemDatabaseEntry x) => x.Id == id);
    }
}
