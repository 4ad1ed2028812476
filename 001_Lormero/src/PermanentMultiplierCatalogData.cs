/*
 * Wraps one permanent multiplier catalog item, parsing its production multiplier from custom data
 * once in the constructor and looking up its icon on every access.
 */
using System;
using UnityEngine;

public class PermanentMultiplierCatalogData
{
    public float ProductionMultiplier { get; }
    public CatalogItemData CatalogItemData { get; }
    public Sprite Icon => ResourcesDatabase<InventoryItemDatabase>.Instance.GetById(CatalogItemData.Id).Sprite;

    public PermanentMultiplierCatalogData(CatalogItemData catalogItemData)
    {
        CatalogItemData = catalogItemData;
        ProductionMultiplier = Convert.ToSingle(catalogItemData.CustomData["productionMultiplier"]);
    }
}
