/*
 * Bundle content that binds products to a fixed set of views placed in the inspector, one view per
 * product.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaticBundleUIContent : BaseBundledUIContent
{
    [SerializeField]
    private BundledProductUIView[] views;
    public int ViewCount => views.Length;

    public override void SetProducts(IReadOnlyList<BundledProductModel> products)
    {
        // Product i always goes to view i; views past the product count keep whatever they showed
        // before.
        for (int i = 0; i < products.Count; i++)
        {
            SyncProductView(views[i], products[i]);
        }
    }
}
