/*
 * Wraps a catalog item that extends maximum offline time, reading the increase amount from its
 * custom data once, at construction.
 */
using System;
using UnityEngine;

public class IncreasedOfflineTimeCatalogData
{
    public float OfflineTimeIncrease { get; }
    public CatalogItemData CatalogItemData { get; }
    /// <summary>
    /// The icon is looked up in the inventory database on every access.
    /// </summary>
    public Sprite Icon => ResourcesDatabase<InventoryItemDatabase>.Instance.GetById(CatalogItemData.Id).Sprite;

    public IncreasedOfflineTimeCatalogData(CatalogItemData catalogItemData)
    {
        CatalogItemData = catalogItemData;
        OfflineTimeIncrease = Convert.ToSingle(catalogItemData.CustomData["offlineTimeIncrease"]);
    }
}
