/*
 * Lays out any number of bundle rewards by growing a list of row views cloned from a prefab. Rows
 * are never destroyed: surplus rows are only hidden. For example, with 4 existing rows and 2
 * products, rows 0 and 1 are synced and shown, and rows 2 and 3 are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicBundleUIContent : BaseBundledUIContent
{
    [SerializeField]
    private BundledProductUIView prefab;

    private readonly List<BundledProductUIView> views = new List<BundledProductUIView>();

    public override void SetProducts(IReadOnlyList<BundledProductModel> products)
    {
        while (views.Count < products.Count)
        {
            views.Add(Instantiate(prefab, transform));
        }

        for (var i = 0; i < views.Count; i++)
        {
            if (i < products.Count)
            {
                SyncProductView(views[i], products[i]);
                views[i].SetActive(true);
            }
            else
            {
                views[i].SetActive(false);
            }
        }
    }
}
