/*
 * Keeps one bundle badge controller per IAP id of the special offer model, built with the given
 * container. The whole set is rebuilt at construction and again whenever the model reports an
 * updated offer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpecialOfferBadgeManagerUIController : IDisposable
{
    private readonly DefaultStoreListener storeListener;
    private readonly SpecialOfferBundleOfferModel model;
    private readonly Transform badgeContainer;
    private readonly List<ShopProductBundleBadgeUIController> specialOfferBundleBadgeUIControllers = new List<ShopProductBundleBadgeUIController>();

    public SpecialOfferBadgeManagerUIController(DefaultStoreListener storeListener, SpecialOfferBundleOfferModel model, Transform badgeContainer)
    {
        this.storeListener = storeListener; 
        this.model = model;
        this.badgeContainer = badgeContainer;

        model.OnOfferUpdated += CreateBadges;
        CreateBadges();
    }

    private void CreateBadges()
    {
        // Old controllers are disposed first so their model and view subscriptions do not pile up
        // across updates.
        ClearBadges();
        
        foreach (string id in model.IAPIds)
        {
            // Every badge shares the same model and store listener; only the view, obtained by id
            // together with badgeContainer, differs.
            specialOfferBundleBadgeUIControllers.Add(
                new ShopProductBundleBadgeUIController(model, SpecialOfferViewFactory.LazyCreateById(id, badgeContainer), storeListener));
        }
    }

    private void ClearBadges()
    {
        foreach (var ui in specialOfferBundleBadgeUIControllers)
        {
            ui.Dispose();
        }
        
        specialOfferBundleBadgeUIControllers.Clear();
    }

    public void Dispose()
    {
        // Stops further rebuilds before the current badges are disposed.
        model.OnOfferUpdated -= CreateBadges;

        foreach (var ui in specialOfferBundleBadgeUIControllers)
        {
            ui.Dispose();
        }
    }
}
