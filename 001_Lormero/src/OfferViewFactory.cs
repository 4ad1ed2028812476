/*
 * Builds and caches the offer popups and badges for daily rewards, permanent multipliers,
 * increased offline time, no-ads, currency exchange and shop bundles. Each view kind has its own
 * static field and a pair of methods. CreateX loads a prefab from a Resources path and
 * instantiates it under the given parent on the first call, then keeps returning that same object.
 * LazyCreateX only wraps a call to CreateX, with parent captured, in a LazyWrapper, so the caller
 * decides when the view is built. The static fields are the only shared state, so all callers get
 * the same cached object for each kind.
 */
using System;
using UnityEngine;

public static class OfferViewFactory
{
    /// <summary>
    /// Cached instances, one per view kind; each is null until its CreateX method first runs, and
    /// nothing here clears it.
    /// </summary>
    private static PermanentMultiplierPopupUIView permanentMultiplierPopupInstance;
    private static PermanentMultiplierBadgeUIView permanentMultiplierBadgeInstance;

    private static IncreasedOfflineTimePopupUIView increasedOfflineTimePopupInstance;
    private static IncreasedOfflineTimeBadgeUIView increasedOfflineTimeBadgeInstance;

    private static NoAdsPopupUIView noAdsPopupInstance;
    private static NoAdsBadgeUIView noAdsBadgeInstance;

    private static DailyRewardBadgeUIView dailyRewardBadgeInstance;
    private static DailyRewardPopupUIView dailyRewardPopupInstance;

    /// <summary>
    /// Typed as AdPlacementBadgeUIView rather than a currency exchange type, and filled by
    /// CreateCurrencyExchangeCyclicOfferBadge from the SoftCurrencyCyclicOfferBadgeUIView prefab.
    /// </summary>
    private static AdPlacementBadgeUIView softCurrencyCyclicBadgeInstance;
    private static CurrencyExchangeBadgeUIView softCurrencyBadgeInstance;
    private static CurrencyExchangePopupUIView softCurrencyPopupInstance;

    /// <summary>
    /// Holds the shop bundle badge; SpecialOfferViewFactory keeps its own separate field of the
    /// same name, so the two factories never share an instance.
    /// </summary>
    private static ShopProductBundleBadgeUIView shopProductBundleInstace;

    /// <summary>
    /// The lambda captures parent now, so the parent used is the one passed here, not one that is
    /// current when the wrapper finally invokes it.
    /// </summary>
    public static ILazy<DailyRewardPopupUIView> LazyCreateDailyRewardPopup(Transform parent)
    {
        return new LazyWrapper<DailyRewardPopupUIView>(() => CreateDailyRewardPopup(parent));
    }

    /// <summary>
    /// Creates on the first call and returns the cached view afterwards. The parent matters only on
    /// that first call: a later call with a different parent returns the existing object where it
    /// already is, without reparenting it.
    /// </summary>
    public static DailyRewardPopupUIView CreateDailyRewardPopup(Transform parent)
    {
        // Unity overrides == for its objects, so a view destroyed elsewhere (for example along
        // with its parent) compares equal to null and is instantiated again here rather than
        // returned as a dead reference.
        if (dailyRewardPopupInstance == null)
        {
            // Resources.Load finds the prefab by this path inside a Resources folder; if no asset
            // of that type exists it returns null and Instantiate then throws an
            // ArgumentException, so the string must match the prefab's name.
            dailyRewardPopupInstance = UnityEngine.Object.Instantiate(Resources.Load<DailyRewardPopupUIView>("DailyRewardPopupUIView"), parent);
        }

        return dailyRewardPopupInstance;
    }

    public static ILazy<DailyRewardBadgeUIView> LazyCreateDailyRewardBadge(Transform parent)
    {
        return new LazyWrapper<DailyRewardBadgeUIView>(() => CreateDailyRewardBadge(parent));
    }

    public static DailyRewardBadgeUIView CreateDailyRewardBadge(Transform parent)
    {
        if (dailyRewardBadgeInstance == null)
        {
            dailyRewardBadgeInstance = UnityEngine.Object.Instantiate(Resources.Load<DailyRewardBadgeUIView>("DailyRewardBadgeUIView"), parent);
        }

        return dailyRewardBadgeInstance;
    }

    public static ILazy<PermanentMultiplierPopupUIView> LazyCreatePermanentMultiplierPopup(Transform parent)
    {
        return new LazyWrapper<PermanentMultiplierPopupUIView>(() => CreatePermanentMultiplierPopup(parent));
    }

    public static PermanentMultiplierPopupUIView CreatePermanentMultiplierPopup(Transform parent)
    {
        if (permanentMultiplierPopupInstance == null)
        {
            // The asset name carries an extra Offer segment that the type name lacks, so renaming
            // the type does not change the prefab lookup.
            permanentMultiplierPopupInstance = UnityEngine.Object.Instantiate(Resources.Load<PermanentMultiplierPopupUIView>("PermanentMultiplierOfferPopupUIView"), parent);
        }

        return permanentMultiplierPopupInstance;
    }

    public static ILazy<PermanentMultiplierBadgeUIView> LazyCreatePermanentMultiplierBadge(Transform parent)
    {
        return new LazyWrapper<PermanentMultiplierBadgeUIView>(() => CreatePermanentMultiplierBadge(parent));
    }

    public static PermanentMultiplierBadgeUIView CreatePermanentMultiplierBadge(Transform parent)
    {
        if (permanentMultiplierBadgeInstance == null)
        {
            permanentMultiplierBadgeInstance = UnityEngine.Object.Instantiate(Resources.Load<PermanentMultiplierBadgeUIView>("PermanentMultiplierBadgeUIView"), parent);
        }

        return permanentMultiplierBadgeInstance;
    }

    public static ILazy<IncreasedOfflineTimePopupUIView> LazyCreateIncreasedOfflineTimePopup(Transform parent)
    {
        return new LazyWrapper<IncreasedOfflineTimePopupUIView>(() => CreateIncreasedOfflineTimePopup(parent));
    }

    public static IncreasedOfflineTimePopupUIView CreateIncreasedOfflineTimePopup(Transform parent)
    {
        if (increasedOfflineTimePopupInstance == null)
        {
            // Same pattern as the multiplier popup: the prefab is
            // IncreasedOfflineTimeOfferPopupUIView, not the type name.
            increasedOfflineTimePopupInstance = UnityEngine.Object.Instantiate(Resources.Load<IncreasedOfflineTimePopupUIView>("IncreasedOfflineTimeOfferPopupUIView"), parent);
        }

        return increasedOfflineTimePopupInstance;
    }

    public static ILazy<IncreasedOfflineTimeBadgeUIView> LazyCreateIncreasedOfflineTimeBadge(Transform parent)
    {
        return new LazyWrapper<IncreasedOfflineTimeBadgeUIView>(() => CreateIncreasedOfflineTimeBadge(parent));
    }

    public static IncreasedOfflineTimeBadgeUIView CreateIncreasedOfflineTimeBadge(Transform parent)
    {
        if (increasedOfflineTimeBadgeInstance == null)
        {
            increasedOfflineTimeBadgeInstance = UnityEngine.Object.Instantiate(Resources.Load<IncreasedOfflineTimeBadgeUIView>("IncreasedOfflineTimeBadgeUIView"), parent);
        }

        return increasedOfflineTimeBadgeInstance;
    }

    public static ILazy<NoAdsPopupUIView> LazyCreateNoAdsPopup(Transform parent)
    {
        return new LazyWrapper<NoAdsPopupUIView>(() => CreateNoAdsPopup(parent));
    }

    public static NoAdsPopupUIView CreateNoAdsPopup(Transform parent)
    {
        if (noAdsPopupInstance == null)
        {
            noAdsPopupInstance = UnityEngine.Object.Instantiate(Resources.Load<NoAdsPopupUIView>("NoAdsOfferPopupUIView"), parent);
        }

        return noAdsPopupInstance;
    }

    public static ILazy<NoAdsBadgeUIView> LazyCreateNoAdsBadge(Transform parent)
    {
        return new LazyWrapper<NoAdsBadgeUIView>(() => CreateNoAdsBadge(parent));
    }

    public static NoAdsBadgeUIView CreateNoAdsBadge(Transform parent)
    {
        if (noAdsBadgeInstance == null)
        {
            noAdsBadgeInstance = UnityEngine.Object.Instantiate(Resources.Load<NoAdsBadgeUIView>("NoAdsBadgeUIView"), parent);
        }

        return noAdsBadgeInstance;
    }

    public static ILazy<CurrencyExchangeBadgeUIView> LazyCreateCurrencyExchangeOfferBadge(Transform parent)
    {
        return new LazyWrapper<CurrencyExchangeBadgeUIView>(() => CreateCurrencyExchangeOfferBadge(parent));
    }

    public static CurrencyExchangeBadgeUIView CreateCurrencyExchangeOfferBadge(Transform parent)
    {
        if (softCurrencyBadgeInstance == null)
        {
            // The method and type say currency exchange, but the prefab loaded is
            // SoftCurrencyOfferBadgeUIView.
            softCurrencyBadgeInstance = UnityEngine.Object.Instantiate(Resources.Load<CurrencyExchangeBadgeUIView>("SoftCurrencyOfferBadgeUIView"), parent);
        }

        return softCurrencyBadgeInstance;
    }
    
    public static ILazy<AdPlacementBadgeUIView> LazyCreateCurrencyExchangeCyclicOfferBadge(Transform parent)
    {
        return new LazyWrapper<AdPlacementBadgeUIView>(() => CreateCurrencyExchangeCyclicOfferBadge(parent));
    }

    public static AdPlacementBadgeUIView CreateCurrencyExchangeCyclicOfferBadge(Transform parent)
    {
        if (softCurrencyCyclicBadgeInstance == null)
        {
            // Loads the cyclic soft currency prefab as an AdPlacementBadgeUIView, so that prefab's
            // root must carry a component of that type.
            softCurrencyCyclicBadgeInstance = UnityEngine.Object.Instantiate(Resources.Load<AdPlacementBadgeUIView>("SoftCurrencyCyclicOfferBadgeUIView"), parent);
        }

        return softCurrencyCyclicBadgeInstance;
    }

    public static ILazy<CurrencyExchangePopupUIView> LazyCreateCurrencyExchangeOfferPopup(Transform parent)
    {
        return new LazyWrapper<CurrencyExchangePopupUIView>(() => CreateCurrencyExchangeOfferPopup(parent));
    }

    public static CurrencyExchangePopupUIView CreateCurrencyExchangeOfferPopup(Transform parent)
    {
        if (softCurrencyPopupInstance == null)
        {
            softCurrencyPopupInstance = UnityEngine.Object.Instantiate(Resources.Load<CurrencyExchangePopupUIView>("CurrencyExchangePopupUIView"), parent);
        }

        return softCurrencyPopupInstance;
    }

    public static ILazy<ShopProductBundleBadgeUIView> LazyCreateShopProductBundleBadge(Transform parent)
    {
        return new LazyWrapper<ShopProductBundleBadgeUIView>(() => CreateShopProductBundleBadge(parent));
    }

    public static ShopProductBundleBadgeUIView CreateShopProductBundleBadge(Transform parent)
    {
        if (shopProductBundleInstace == null)
        {
            shopProductBundleInstace = UnityEngine.Object.Instantiate(Resources.Load<ShopProductBundleBadgeUIView>("ShopProductBundleBadgeUIView"), parent);
        }

        return shopProductBundleInstace;
    }
}
