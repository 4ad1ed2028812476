/*
 * Grants the no-ads product once. It adds one catalog item with the product's id to the inventory
 * and shows feedback. If that item is already owned, it returns without doing anything.
 */
using UnityEngine;

public class NoAdsFulfillment : IIAPFulfillment
{
    private readonly IAPData product;
    private readonly ICatalogModel catalog;
    private readonly IInventoryModel inventory;
    private readonly ItemEarnedManager itemEarnedFeedback;

    public NoAdsFulfillment(IAPData product,
        ICatalogModel catalog,
        IInventoryModel inventory,
        ItemEarnedManager itemEarnedFeedback)
    {
        this.product = product;
        this.catalog = catalog;
        this.inventory = inventory;
        this.itemEarnedFeedback = itemEarnedFeedback;
    }

    public void GrantReward()
    {
        var productId = product.Id;

        // An owned item prevents a second copy and a second feedback popup.
        if (inventory.HasItem(productId))
        {
            return;
        }
        
        // Adding the item records the purchase as owned for later HasItem checks.
        inventory.AddItem(catalog.GetItem(productId), 1);
        itemEarnedFeedback.Show(productId, catalog);
    }
}
