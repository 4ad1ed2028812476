/*
 * Helpers for preset bundle layouts that pick particular rewards out of a bundle's product list.
 * GetCatalogProducts resolves product rewards whose ID has a given prefix into catalog items.
 * GetHardCurrencyReward reads the one currency reward.
 */
using System.Collections.Generic;
using System.Linq;
using Lormero;

public abstract class BasePresetBundleUIContent : BaseBundledUIContent
{
    protected CatalogItemData[] GetCatalogProducts(string itemPrefix, IReadOnlyList<BundledProductModel> products)
    {
        var itemIds = products
            .Where(x => x.Type == BundledProductType.Product)
            .Select(x => x.Reward.ProductReward.Id)
            .Where(x => x.StartsWith(itemPrefix));

        if (itemIds.Any() == false)
        {
            // Returns null rather than an empty array when nothing matches, so callers must check
            // for null.
            return null;
        }

        return itemIds.Select(GameSession.Current.ItemCatalog.GetItem).ToArray();
    }

    protected Number GetHardCurrencyReward(IReadOnlyList<BundledProductModel> products)
    {
        // Single throws if the bundle has no currency reward or more than one.
        return products.Single(x => x.Reward.CurrencyReward != null).Reward.CurrencyReward.CurrencyAmount;
    }
}
