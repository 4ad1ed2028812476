/*
 * Bundle category whose item prefab for each product id comes from the keyword-based special-offer
 * factory.
 */
using UnityEngine;

public class SpecialOfferbundleIAPCategory : BundlesIAPCategory
{
    [SerializeField]
    private SpecialOfferBundleIAPUIFactory factory;

    protected override BundleIAPUIView GetPrefab(string productId)
    {
        return factory.GetViewPrefab(productId);
    }
}
