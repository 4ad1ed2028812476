/*
 * Picks a special offer badge by id and creates it once, caching it in a static field separate
 * from OfferViewFactory's. Only ids containing blackfriday map to a badge.
 */
using System;

using UnityEngine;

public class SpecialOfferViewFactory
{
    private static ShopProductBundleBadgeUIView shopProductBundleInstace;

    public static ILazy<ShopProductBundleBadgeUIView> LazyCreateById(string id, Transform parent)
    {
        // Matching is a case-sensitive substring test, so the id may carry other text around it.
        if (id.Contains("blackfriday"))
        {
            return LazyCreateBlackFridayBadge(parent);
        }

        // Any other id throws here, and a null id throws earlier, from Contains.
        throw new ArgumentException("Badge Id doesn't match any suffix.");
    }

    public static ILazy<ShopProductBundleBadgeUIView> LazyCreateBlackFridayBadge(Transform parent)
    {
        return new LazyWrapper<ShopProductBundleBadgeUIView>(() => CreateBlackFridayBadge(parent));
    }

    public static ShopProductBundleBadgeUIView CreateBlackFridayBadge(Transform parent)
    {
        if (shopProductBundleInstace == null)
        {
            shopProductBundleInstace = UnityEngine.Object.Instantiate(Resources.Load<ShopProductBundleBadgeUIView>("BlackFridayBadgeUIView"), parent);
        }

        return shopProductBundleInstace;
    }
}
