/*
 * Builds the shop screen, the purchase-error popup and the not-enough-currency popup from prefabs
 * in Resources, keeping one static instance of each.
 */
using System;
using UnityEngine;

public static class IAPShopViewFactory
{
    /// <summary>
    /// One cached instance per view type; each CreateX method fills its own field, so the three are
    /// independent of each other.
    /// </summary>
    private static ShopUIView shopUIInstance;

    private static IAPPurchaseErrorPopupUIView errorPopupInstance;

    private static NotEnoughHardCurrencyPopupUIView notEnoughtCurrencyInstance;

    /// <summary>
    /// Each Lazy variant captures parent and calls the matching CreateX the first time Value is
    /// read, so several Lazy wrappers still end up sharing the one cached popup.
    /// </summary>
    public static Lazy<NotEnoughHardCurrencyPopupUIView> LazyCreateNotEnoughCurrencyPopupUI(Transform parent)
    {
        return new Lazy<NotEnoughHardCurrencyPopupUIView>(() => CreateNotEnoughCurrencyPopupUI(parent));
    }

    public static NotEnoughHardCurrencyPopupUIView CreateNotEnoughCurrencyPopupUI(Transform parent)
    {
        // The null check is also true once Unity has destroyed the object, so a new instance is
        // made then; while an instance is alive, parent is ignored.
        if (notEnoughtCurrencyInstance == null)
        {
            notEnoughtCurrencyInstance = UnityEngine.Object.Instantiate(Resources.Load<NotEnoughHardCurrencyPopupUIView>("NotEnoughHardCurrencyPopupUIView"), parent);
        }

        return notEnoughtCurrencyInstance;
    }

    public static Lazy<IAPPurchaseErrorPopupUIView> LazyCreateErrorPopupUI(Transform parent)
    {
        return new Lazy<IAPPurchaseErrorPopupUIView>(() => CreateErrorPopupUI(parent));
    }

    public static IAPPurchaseErrorPopupUIView CreateErrorPopupUI(Transform parent)
    {
        if (errorPopupInstance == null)
        {
            errorPopupInstance = UnityEngine.Object.Instantiate(Resources.Load<IAPPurchaseErrorPopupUIView>("IAPPurchaseErrorPopupUIView"), parent);
        }

        return errorPopupInstance;
    }

    public static Lazy<ShopUIView> LazyCreateShopUI(Transform parent)
    {
        return new Lazy<ShopUIView>(() => CreateShopUI(parent));
    }

    public static ShopUIView CreateShopUI(Transform parent)
    {
        if (shopUIInstance == null)
        {
            // The prefab name passed to Resources.Load matches the type name, as in the other two
            // methods.
            shopUIInstance = UnityEngine.Object.Instantiate(Resources.Load<ShopUIView>("ShopUIView"), parent);
        }

        return shopUIInstance;
    }
}
