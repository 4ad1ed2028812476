/*
 * Builds and maintains a shop category of bundle purchase views from product models. Setup keeps
 * only visible products, grows a pool of views to match their count, then binds each view to the
 * product at the same index and hides the extra views. Views are reused across calls and never
 * destroyed. Product content updates resync or hide the matching view, and clicks are forwarded
 * through OnClick with the bundle id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;

public class BundlesIAPCategory : MonoBehaviour, IShopCategory
{
    [SerializeField] private BundleIAPUIView bundleIAPPrefab;
    [SerializeField] private GameObject loadingContainer;
    [SerializeField] private Transform productsContainer;

    private readonly LocalizedText valueTagText = new LocalizedText("Generic/generic_offer_value_complete");

    public event Action<string> OnClick;

    public List<BundleIAPUIView> BundleIAPs { get; private set; }

    public void Setup(IReadOnlyList<IProductBundleIAPModel> products)
    {
        var visibleProducts = products.Where(x => x.Visible).ToList();
        
        if (visibleProducts.Count > 0)
        {
            CreateMissingInstances(visibleProducts);
            UpdateInstances(visibleProducts);
        }
        
        // With no visible products, the pool is left untouched and the whole category is hidden
        // instead.
        gameObject.SetActive(visibleProducts.Count > 0);
    }

    public void SetLoadingActive(bool active)
    {
        loadingContainer.SetActive(active);
        productsContainer.SetActive(!active);
    }

    private void CreateMissingInstances(IReadOnlyList<IProductBundleIAPModel> products)
    {
        if (BundleIAPs == null)
        {
            BundleIAPs = new List<BundleIAPUIView>(products.Count);
        }
        
        // The pool only grows: with 3 products and 5 existing views this is -2, so the loop does
        // nothing and the surplus views are hidden later.
        int toBeCreated = products.Count - BundleIAPs.Count;

        for (int i = 0; i < toBeCreated; i++)
        {
            BundleIAPs.Add(Instantiate(GetPrefab(products[i].Id), productsContainer));
        }
    }

    protected virtual BundleIAPUIView GetPrefab(string productId)
    {
        return bundleIAPPrefab;
    }

    private void UpdateInstances(IReadOnlyList<IProductBundleIAPModel> products)
    {
        int activeUis = products.Count;

        for (int i = 0; i < BundleIAPs.Count; i++)
        {
            var bundleIAP = BundleIAPs[i];
            // Removing the handler first keeps at most one subscription per view across repeated
            // Setup calls, and leaves hidden views with none.
            bundleIAP.OnClick -= RaiseOnClick;

            if (i < activeUis)
            {
                var product = products[i];
                SyncView(bundleIAP, product);
                // The remove-then-add pair stops a product that appears in several Setup calls
                // from firing this handler more than once.
                product.OnContentUpdated -= OnProductContentUpdated;
                product.OnContentUpdated += OnProductContentUpdated;
                bundleIAP.OnClick += RaiseOnClick;
            }

            bundleIAP.SetActive(i < activeUis);
        }
    }

    private void SyncView(BundleIAPUIView ui, IProductBundleIAPModel product)
    {
        ui.SetId(product.Id);
        ui.SetTitle(LocalizationManager.GetTranslation(
            GameSession.Current.ItemCatalog.GetItem(product.Id).Name));
        ui.SetPriceTag(product.PriceText);
        ui.SetProducts(product.Products);
        // The multiplier is computed from the least-value product, this bundle's hard currency
        // total and its localized price.
        ui.SetValueTag(valueTagText.Format(IAPUtils.GetValueTagMultiplier(
            GameSession.Current.IAPManager.ProductManager.LeastValueProduct,
            product.TotalHardCurrencyValue,
            (float)product.LocalizedPrice).ToString()));
    }

    private void OnProductContentUpdated(IProductBundleIAPModel product)
    {
        // Views are matched by product id, so First throws if no view was bound to this product.
        var bundleUI = BundleIAPs.First(x => x.ProductId == product.Id);
        
        if (product.Visible)
        {
            SyncView(bundleUI, product);
        }
        else
        {
            bundleUI.SetActive(false);
            product.OnContentUpdated -= OnProductContentUpdated;
        }
        
        //if no items visible, we hide the category
        SetActive(BundleIAPs.Any(x => x.gameObject.activeSelf));
    }

    private void RaiseOnClick(string bundleId)
    {
        OnClick(bundleId);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
