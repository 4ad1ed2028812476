/*
 * Controls the offer area embedded in a popup, choosing between a default offer view and a bundle
 * view for one PopupType. Enable syncs the views from PopupOfferManagerModel and subscribes to
 * store purchase results, and Disable drops those subscriptions. View click handlers stay attached
 * from construction until Dispose. A bundle click shows a waiting overlay and starts the purchase;
 * a completed or failed purchase hides the overlay, and a completed one also re-syncs the view.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using Lormero.Monetization;
using UnityEngine.Purchasing;

public class PopupOfferUIController : IDisposable
{
    private readonly PopupType popupType;
    private readonly IInitializableStoreListener storeListener;
    private readonly PopupOfferManagerModel model;
    private readonly LocalizedText valueTagText = new LocalizedText("Generic/generic_offer_value_complete");
    private readonly DefaultPopupOfferView offerView;
    private readonly BundleIAPUIView bundleOfferView;
    private readonly Lazy<IAPWaitingFeedbackUI> waitingOverlay;

    public PopupOfferUIController(
        PopupType popupType, 
        PopupOfferManagerModel model, 
        IInitializableStoreListener storeListener, 
        DefaultPopupOfferView offerView, 
        BundleIAPUIView bundleOfferView,
        Lazy<IAPWaitingFeedbackUI> waitingOverlay)
    {
        this.popupType = popupType;
        this.storeListener = storeListener;
        this.waitingOverlay = waitingOverlay;
        this.model = model;
        this.offerView = offerView;
        this.bundleOfferView = bundleOfferView;

        // View clicks are wired for the controller's whole life, unlike the store events, which
        // follow Enable and Disable.
        AddViewListeners();
    }

    public void Enable()
    {
        SyncView();

        // Removing first keeps one subscription per store event however often Enable runs.
        RemoveListeners();
        AddListeners();
    }

    public void Disable() => RemoveListeners();

    private void AddListeners()
    {
        storeListener.OnPurchaseComplete += HandlePurchase;
        storeListener.OnPurchaseError += HandlePurchaseFailure;
    }

    private void RemoveListeners()
    {
        storeListener.OnPurchaseComplete -= HandlePurchase;
        storeListener.OnPurchaseError -= HandlePurchaseFailure;
    }

    private void AddViewListeners()
    {
        offerView.OnClick += HandleDefaultOfferClick;
        bundleOfferView.OnClick += HandleBundleOfferClick;
    }

    private void RemoveViewListeners()
    {
        offerView.OnClick -= HandleDefaultOfferClick;
        bundleOfferView.OnClick -= HandleBundleOfferClick;
    }

    private void HandlePurchase(string a)
    {
        // Hides the overlay shown on a bundle click and re-syncs so the view reflects the model
        // after the purchase.
        waitingOverlay.Value.Hide();
        SyncView();
    }
    
    /// <summary>
    /// The failure reason is ignored; the default only matters to callers that omit it.
    /// </summary>
    private void HandlePurchaseFailure(PurchaseFailureReason a = PurchaseFailureReason.PurchasingUnavailable) => waitingOverlay.Value.Hide();

    private void HandleDefaultOfferClick() => model.GetOffer(popupType).Interact();

    private void HandleBundleOfferClick(string bundleId)
    {
        // The overlay is hidden again only by HandlePurchase or HandlePurchaseFailure, which
        // listen only between Enable and Disable.
        waitingOverlay.Value.Show();
        model.InitiatePurchase(bundleId);
    }

    private void SyncView()
    {
        // Offer types with no case here leave both views as they were.
        switch (model.GetOfferType(popupType))
        {
            case PopupOfferType.IncreasedOfflineTime:
            case PopupOfferType.NoAds:
            case PopupOfferType.PermanentMultiplier:
                SetupDefaultOffer();
                break;
            
            case PopupOfferType.RandomBundle:
                SetupRandomBundle();
                break;

            case PopupOfferType.FeatureBundle:
                SetupFeatureBundle();
                break;
            
            case PopupOfferType.HardCurrency:
                SetupHardCurrencyBundle();
                break;
        }
        
        // Runs after the setup and overrides it, hiding both views when the model says this popup
        // should show no offer.
        if (!model.ShouldShowOffer(popupType))
        {
            offerView.Hide();
            bundleOfferView.SetActive(false);
        }
        
        // Reported on every sync, including the one after a purchase, whether or not an offer is
        // shown.
        model.InteractWithPopup(popupType);
    }

    private void SetupDefaultOffer()
    {
        offerView.SetActive(true);
        bundleOfferView.SetActive(false);
    }

    private void SetupRandomBundle()
    {
        var bundle = model.GetRandomBundle();
        SetupBundle(bundle);
    }
    
    private void SetupFeatureBundle()
    {
        var bundle = model.GetFeatureBundle(popupType);
        SetupBundle(bundle);
    }

    private void SetupHardCurrencyBundle()
    {
        var bundle = model.GetRandomHardCurrencyBundle();
        var data = bundle.RewardValue;
        // The bundle's single reward is wrapped as a bundled product so the bundle view can list
        // it like any other bundle, and its IntValue is used as the hard currency value.
        var reward = new GenericRewardData(new CurrencyReward(data.Type, data.Value, data.MapId), null);
        var product = new BundledProductModel(reward);
        
        SetupBundle(bundle, new[] { product }, bundle.RewardValue.IntValue);
    }

    private void SetupBundle(IProductBundleIAPModel bundle) => SetupBundle(bundle, bundle.Products, bundle.TotalHardCurrencyValue);

    private void SetupBundle(IIAPProductModel iap, IReadOnlyList<BundledProductModel> products, int hardCurrencyValue)
    {
        // Bundles and the default offer are never shown together.
        offerView.Hide();

        // The tag compares this bundle's hard currency and price against the least valuable
        // product of the session's IAP manager, and the resulting multiplier is inserted into the
        // localized tag text.
        string valueTag =
            IAPUtils.GetValueTagMultiplier(
                        GameSession.Current.IAPManager.ProductManager.LeastValueProduct,
                        hardCurrencyValue,
                        (float) iap.LocalizedPrice)
                    .ToString();
        
        var title = GameSession.Current.ItemCatalog.GetItem(iap.Id).Name.Localize();
        
        bundleOfferView.SetId(iap.Id);
        bundleOfferView.SetTitle(title);
        bundleOfferView.SetPriceTag(iap.PriceText);
        bundleOfferView.SetProducts(products);
        bundleOfferView.SetValueTag(valueTagText.Format(valueTag));
        bundleOfferView.SetActive(true);
    }

    public void Dispose()
    {
        RemoveListeners();
        RemoveViewListeners();
    }
}
