/*
 * Grants a bundle once. Each payout gives currency, earned with the Shop source and shown as
 * feedback, or a product, fulfilled through the factory once per unit. The bundle's own catalog
 * item is added after the payouts, marking the bundle as owned and blocking later grants.
 */
using UnityEngine;

public class ProductBundleFulfillment : IIAPFulfillment
{
    private readonly IAPData product;
    private readonly ICatalogModel catalog;
    private readonly IInventoryModel inventory;
    private readonly IWalletsProvider wallets;
    private readonly IAPFulfillmentFactory fulfillmentFactory;
    private readonly ItemEarnedManager itemEarnedFeedback;

    public ProductBundleFulfillment(IAPData product,
        ICatalogModel catalog,
        IInventoryModel inventory,
        IWalletsProvider wallets,
        IAPFulfillmentFactory fulfillmentFactory,
        ItemEarnedManager itemEarnedFeedback)
    {
        this.product = product;
        this.catalog = catalog;
        this.inventory = inventory;
        this.wallets = wallets;
        this.fulfillmentFactory = fulfillmentFactory;
        this.itemEarnedFeedback = itemEarnedFeedback;
    }

    public void GrantReward()
    {
        var productId = product.Id;
        
        if (inventory.HasItem(productId))
        {
            return;
        }

        foreach (var payout in product.Payouts)
        {
            // A payout that holds both kinds of reward grants only its currency.
            if (payout.Reward.CurrencyReward != null)
            {
                GrantCurrencyReward(payout.Reward.CurrencyReward);
            }
            else
            {
                GrantProductReward(payout.Reward.ProductReward);
            }
        }
        
        // Added last: if a payout throws, the bundle is not marked owned, but payouts granted
        // earlier in the loop stay granted.
        inventory.AddItem(catalog.GetItem(productId), 1);
    }

    private void GrantProductReward(ProductReward reward)
    {
        // Each unit gets a new fulfiller, so Amount 3 calls GrantReward three times. A one-time
        // nested product grants on the first call and returns early on the next two.
        for (int i = 0; i < reward.Amount; i++)
        {
            var fulfiller = fulfillmentFactory.CreateFulfiller(reward.Id);
            fulfiller.GrantReward();
        }
    }

    private void GrantCurrencyReward(CurrencyReward reward)
    {
        var wallet = reward.GetValue(wallets);
        wallet.Earn(CurrencyEarnSource.Shop);

        // Currency rewards show feedback here; the bundle itself shows none.
        itemEarnedFeedback.Show(new CurrencyInfo(reward.CurrencyAmount, reward.CurrencyType, reward.MapId));
    }
}
