/*
 * Grants a one-time offline-time product. If the inventory lacks an item with the product's id, it
 * adds one copy from the catalog and shows earned feedback. If the item is already owned, the call
 * does nothing.
 */
using UnityEngine;

public class IncreasedOfflineTimeFulfillment : IIAPFulfillment
{
    private readonly IAPData product;
    private readonly ICatalogModel catalog;
    private readonly IInventoryModel inventory;
    private readonly ItemEarnedManager itemEarnedFeedback;

    public IncreasedOfflineTimeFulfillment(IAPData product,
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

        // Because of this check, repeated grants, such as several units in a bundle, add nothing
        // and show no feedback.
        if (inventory.HasItem(productId))
        {
            return;
        }
        
        // The catalog item is looked up by the product id, so catalog ids and store ids must
        // agree.
        inventory.AddItem(catalog.GetItem(productId), 1);
        itemEarnedFeedback.Show(productId, catalog);
    }
}
