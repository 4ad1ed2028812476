/*
 * Picks the fulfiller for a purchased product id by checking id prefixes in a fixed order. It
 * gives each fulfiller the services that kind of reward needs. The product's settings entry is
 * looked up first, so every fulfiller works from the configured payouts. Bundles receive this
 * factory, so their nested products are fulfilled by the same choice.
 */
using System;
using System.Linq;

public class IAPFulfillmentFactory : IIAPFulfillmentFactory
{
    private readonly IIAPSettings settings;
    private readonly IWalletsProvider wallets;
    private readonly ICatalogModel catalog;
    private readonly IInventoryModel inventory;
    private readonly ITimedBoostManager boostManager;
    private readonly ItemEarnedManager itemEarnedFeedback;
    
    public IAPFulfillmentFactory(IIAPSettings settings, 
        ICatalogModel catalog,
        IInventoryModel inventory,
        IWalletsProvider wallets,
        ITimedBoostManager boostManager,
        ItemEarnedManager itemEarnedFeedback)
    {
        this.settings = settings;
        this.wallets = wallets;
        this.catalog = catalog;
        this.inventory = inventory;
        this.boostManager = boostManager;
        this.itemEarnedFeedback = itemEarnedFeedback;
    }

    public IIAPFulfillment CreateFulfiller(string productId)
    {
        // First throws InvalidOperationException when no configured IAP has this id, before any
        // prefix is checked. So the ArgumentException below is reached only for configured ids
        // that match no prefix.
        var product = settings.IAPs.First(x => x.Id == productId);
        
        if (productId.StartsWith("com.lormero.idlesports.hardcurrency"))
        {
            return new HardCurrencyFulfillment(product, wallets, itemEarnedFeedback);
        }

        // The no-ads product is matched on the exact id, unlike the prefix checks.
        if (productId == "com.lormero.idlesports.noads")
        {
            return new NoAdsFulfillment(product, catalog, inventory, itemEarnedFeedback);
        }

        if (productId.StartsWith("com.lormero.idlesports.permanent.boost.offline"))
        {
            return new IncreasedOfflineTimeFulfillment(product, catalog, inventory, itemEarnedFeedback);
        }

        if (productId.StartsWith("com.lormero.idlesports.permanent.boost.production"))
        {
            return new PermanentMultiplierFulfillment(product, boostManager, catalog, inventory, itemEarnedFeedback);
        }

        if (productId.StartsWith("com.lormero.idlesports.bundle"))
        {
            // Passing this factory lets the bundle create a fulfiller per nested product, which
            // recurses if a bundle contains another bundle.
            return new ProductBundleFulfillment(product, catalog, inventory, wallets, this, itemEarnedFeedback);
        }

        throw new ArgumentException("Invalid product Id. Id: " + productId);
    }
}
