/*
 * Grants a permanent production boost once. Unless the item is already owned, it wraps the catalog
 * entry as PermanentMultiplierCatalogData and adds the item to the inventory. It then starts a
 * global permanent income boost, keyed by the product id, with the entry's multiplier, and shows
 * feedback.
 */
using UnityEngine;

public class PermanentMultiplierFulfillment : IIAPFulfillment
{
    private readonly IAPData product;
    private readonly ICatalogModel catalog;
    private readonly IInventoryModel inventory;
    private readonly ITimedBoostManager boostManager;
    private readonly ItemEarnedManager itemEarnedFeedback;

    public PermanentMultiplierFulfillment(IAPData product,
        ITimedBoostManager boostManager,
        ICatalogModel catalog,
        IInventoryModel inventory,
        ItemEarnedManager itemEarnedFeedback)
    {
        this.boostManager = boostManager;
        this.product = product;
        this.catalog = catalog;
        this.inventory = inventory;
        this.itemEarnedFeedback = itemEarnedFeedback;
    }

    public void GrantReward()
    {
        var productId = product.Id;

        // Returning here keeps the boost from being activated a second time for the same id.
        if (inventory.HasItem(productId))
        {
            return;
        }
        
        var itemData = new PermanentMultiplierCatalogData(catalog.GetItem(productId));
        inventory.AddItem(itemData.CatalogItemData, 1);
        // The boost is keyed by the same product id as the inventory item.
        boostManager.IncomeBoost.ActivateGlobalPermanentBoost(productId, itemData.ProductionMultiplier);
        itemEarnedFeedback.Show(productId, catalog);
    }
}
