/*
 * Fills the permanent-upgrades part of the shop with no-ads, production-multiplier and
 * offline-time offers, each showing a price and a completed icon once owned. Clicks on any offer
 * in the view are passed on through OnClick as product ids. SetView must come before Setup or
 * Enable, because every setup step writes into the view. Enable fills the offers and subscribes to
 * purchases, so a purchase in any of the three models rebuilds that model's offer group until
 * Disable.
 */
using System;
using System.Linq;
using Lormero.Formatters;

public class PermanentUpgradesShopUIController : IDisposable
{
    private readonly IIncreasedOfflineTimeModel increasedOfflineTimeModel = null;
    private readonly IPermanentMultiplierModel permanentMultiplierModel = null;
    private readonly INoAdsModel noAdsModel = null;
    private readonly IIAPProductManagerModel productManagerModel = null;

    private PermanentUpgradesCategoryView view;

    /// <summary>
    /// Raised with the clicked offer's product id; ShopUIController uses it to start the purchase.
    /// </summary>
    public event Action<string> OnClick;

    public PermanentUpgradesShopUIController(IIncreasedOfflineTimeModel increasedOfflineTimeModel, IPermanentMultiplierModel permanentMultiplierModel, INoAdsModel noAdsModel, IIAPProductManagerModel productManagerModel)
    {
        this.increasedOfflineTimeModel = increasedOfflineTimeModel;
        this.permanentMultiplierModel = permanentMultiplierModel;
        this.noAdsModel = noAdsModel;
        this.productManagerModel = productManagerModel;
    }

    public void SetView(PermanentUpgradesCategoryView view)
    {
        // Detaches from the old view before replacing it, so its offers stop forwarding clicks.
        if (this.view != null)
        {
            RemoveViewListeners();
        }

        this.view = view;
        AddViewListeners();
    }

    public void SetLoadingActive(bool active)
    {
        view.SetLoadingActive(active);
    }

    /// <summary>
    /// Each Enable adds the purchase listeners again, so each call must be matched by a Disable.
    /// </summary>
    public void Enable()
    {
        Setup();
        AddListeners();
    }

    public void Disable()
    {
        RemoveListeners();
    }

    public void Setup()
    {
        SetupPermanentMultiplierOffers();
 
        SetupIncreasedOfflineTimeOffers();

        SetupNoAdsOffer();
    }

    private void AddListeners()
    {
        noAdsModel.OnPurchased += HandleNoAdsPurchase;
        increasedOfflineTimeModel.OnPurchased += HandleIncreasedOfflineTimePurchase;
        permanentMultiplierModel.OnPurchased += HandlePermanentMultiplierPurchase;
    }

    private void RemoveListeners()
    {
        noAdsModel.OnPurchased -= HandleNoAdsPurchase;
        increasedOfflineTimeModel.OnPurchased -= HandleIncreasedOfflineTimePurchase;
        permanentMultiplierModel.OnPurchased -= HandlePermanentMultiplierPurchase;
    }

    private void AddViewListeners()
    {
        view.NoAdsOffer.OnClick += RaiseOnClick;

        foreach (var offer in view.PermanentMultiplierOffers)
        {
            offer.OnClick += RaiseOnClick;
        }
        
        foreach (var offer in view.IncreasedOfflineTimeOffers)
        {
            offer.OnClick += RaiseOnClick;
        }
    }

    private void RemoveViewListeners()
    {
        view.NoAdsOffer.OnClick -= RaiseOnClick;

        foreach (var offer in view.PermanentMultiplierOffers)
        {
            offer.OnClick -= RaiseOnClick;
        }
        
        foreach (var offer in view.IncreasedOfflineTimeOffers)
        {
            offer.OnClick -= RaiseOnClick;
        }
    }

    /// <summary>
    /// The purchased id is not used; the whole no-ads offer is rebuilt.
    /// </summary>
    private void HandleNoAdsPurchase(string id)
    {
        SetupNoAdsOffer();
    }

    private void SetupNoAdsOffer()
    {
        // No-ads uses one fixed product id instead of an offer list.
        var product = productManagerModel.GetById("com.lormero.idlesports.noads");
        view.NoAdsOffer.Setup(product.Id, product.PriceText);
        view.NoAdsOffer.SetCompleteIconActive(noAdsModel.IsActive());
    }

    private void HandleIncreasedOfflineTimePurchase(string id)
    {
        SetupIncreasedOfflineTimeOffers();
    }

    private void HandlePermanentMultiplierPurchase(string id)
    {
        SetupPermanentMultiplierOffers();
    }

    private void SetupIncreasedOfflineTimeOffers()
    {
        // The view must hold at least Offers.Count offer slots, since slot i is filled from the
        // i-th offer.
        for (int i = 0; i < increasedOfflineTimeModel.Offers.Count; i++)
        {
            // Sorted ascending by added offline time on each pass, so slot 0 gets the smallest
            // increase.
            var offerData = increasedOfflineTimeModel.Offers
                .OrderBy(x => x.Value.OfflineTimeIncrease)
                .ElementAt(i);

            var product = productManagerModel.GetById(offerData.Key);

            var offer = view.IncreasedOfflineTimeOffers[i];
            // The label is "+" followed by the increase formatted in hours by TimeFormatter.
            offer.Setup(offerData.Key, product.PriceText, "+" + TimeFormatter.FormatSingleUnit(offerData.Value.OfflineTimeIncrease, TimeFormatterUnit.Hours), offerData.Value.Icon);
            offer.SetCompleteIconActive(increasedOfflineTimeModel.IsActive(offerData.Key));
        }
    }

    private void SetupPermanentMultiplierOffers()
    {
        for (int i = 0; i < permanentMultiplierModel.Offers.Count; i++)
        {
            // Sorted ascending by multiplier, so slot 0 holds the smallest boost.
            var offerData = permanentMultiplierModel.Offers
                .OrderBy(x => x.Value.ProductionMultiplier)
                .ElementAt(i);

            var product = productManagerModel.GetById(offerData.Key);

            var offer = view.PermanentMultiplierOffers[i];
            // The label shows only the gain, so a 1.5 multiplier is formatted from 0.5.
            offer.Setup(offerData.Key, product.PriceText, "+" + NumberFormatter.ToPercentString(offerData.Value.ProductionMultiplier - 1, true), offerData.Value.Icon);
            offer.SetCompleteIconActive(permanentMultiplierModel.IsActive(offerData.Key));
        }
    }

    private void RaiseOnClick(string id)
    {
        OnClick.Invoke(id);
    }

    /// <summary>
    /// Removes only the model purchase listeners; the view listeners stay until SetView replaces
    /// the view.
    /// </summary>
    public void Dispose()
    {
        RemoveListeners();
    }
}
