/*
 * Full-screen shop made of several categories. Initialize registers four categories and subscribes
 * to their click events, which come back out as OnHardCurrencyIAPClick, OnCurrencyExchangeClick
 * and OnBundleClick, so it has to run before clicks are expected. The InitializeX methods pass
 * product lists to the matching category, and SetLoadingActive and the scroll methods change every
 * registered category or the scroll view at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopUIView : ColoredFullscreenUI
{
    [SerializeField]
    private Transform categoryContainer;

    [SerializeField]
    private PermanentUpgradesCategoryView permanentUpgradesCategory;

    [SerializeField]
    private HardCurrencyIAPCategory hardCurrencyIAPCategory;

    [SerializeField]
    private CurrencyExchangeCategory currencyExchangeCategory;

    [SerializeField]
    private BundlesIAPCategory bundleCategory;

    [SerializeField]
    private BundlesIAPCategory specialOfferBundleCategory;

    [SerializeField]
    private ScrollRect scrollRect;

    [SerializeField]
    private CloseButton closeButton;

    /// <summary>
    /// A set, so calling Initialize again does not register a category twice; it is empty until
    /// Initialize runs, and SetLoadingActive does nothing before that.
    /// </summary>
    private readonly HashSet<IShopCategory> categories = new HashSet<IShopCategory>();

    /// <summary>
    /// Only these three parts are exposed to callers; the other categories are reached through the
    /// InitializeX methods and the events.
    /// </summary>
    public Transform CategoryContainer => categoryContainer;

    public CloseButton CloseButton => closeButton;

    public PermanentUpgradesCategoryView PermanentUpgradesCategory => permanentUpgradesCategory;

    public event Action<string> OnHardCurrencyIAPClick;

    public event Action<int> OnCurrencyExchangeClick;

    public event Action<string> OnBundleClick;

    public void Initialize()
    {
        // The permanent upgrades category is not added, so SetLoadingActive never touches it.
        categories.Add(hardCurrencyIAPCategory);
        categories.Add(currencyExchangeCategory);
        categories.Add(bundleCategory);
        categories.Add(specialOfferBundleCategory);
        // Removing each handler before adding it makes Initialize repeatable: a second call still
        // leaves exactly one subscription per category, so a click is raised once.
        bundleCategory.OnClick -= RaiseBundleClick;
        hardCurrencyIAPCategory.OnClick -= RaiseHardCurrencyIAPClick;
        currencyExchangeCategory.OnClick -= RaiseCurrencyExchangeClick;
        specialOfferBundleCategory.OnClick -= RaiseBundleClick;
        // The regular and special-offer bundle categories share one handler, so a listener cannot
        // tell from OnBundleClick which of the two was clicked.
        bundleCategory.OnClick += RaiseBundleClick;
        hardCurrencyIAPCategory.OnClick += RaiseHardCurrencyIAPClick;
        currencyExchangeCategory.OnClick += RaiseCurrencyExchangeClick;
        specialOfferBundleCategory.OnClick += RaiseBundleClick;
    }

    public void InitializeSpecialOfferProductBundleIAP(IReadOnlyList<ShopProductBundleModel> bundles)
    {
        // Special offers and regular bundles take the same model type but go to separate
        // categories.
        specialOfferBundleCategory.Setup(bundles);
    }

    public void InitializeProductBundleIAP(IReadOnlyList<ShopProductBundleModel> bundles)
    {
        bundleCategory.Setup(bundles);
    }

    public void InitializeHardCurrencyIAP(IReadOnlyList<HardCurrencyIAPModel> hardCurrencyProducts)
    {
        hardCurrencyIAPCategory.Setup(hardCurrencyProducts);
    }

    public void InitializeCurrencyExchange(IReadOnlyList<CurrencyExchangeViewModel> products)
    {
        currencyExchangeCategory.Setup(products);
    }

    public void SetScrollActive(bool active)
    {
        scrollRect.enabled = active;
    }

    public void ResetScroll()
    {
        // In a ScrollRect a vertical normalized position of 1 is the top of the content.
        scrollRect.verticalNormalizedPosition = 1f;
    }

    private void RaiseHardCurrencyIAPClick(string id)
    {
        this.OnHardCurrencyIAPClick(id);
    }

    private void RaiseCurrencyExchangeClick(int id)
    {
        this.OnCurrencyExchangeClick(id);
    }

    private void RaiseBundleClick(string id)
    {
        this.OnBundleClick(id);
    }

    public void SetLoadingActive(bool active)
    {
        // Each registered category gets the same flag, so all four show or hide loading together.
        foreach (IShopCategory category in categories)
        {
            category.SetLoadingActive(active);
        }
    }
}
