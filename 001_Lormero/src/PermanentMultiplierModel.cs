/*
 * Tracks a family of permanent production multiplier products taken from the item catalog by id
 * prefix. Each product counts as active when the player's inventory holds it, and the active ones
 * are folded into one multiplier. The timed badge is gated on tutorial progress, or on the number
 * of attractions built when the tutorial step is skipped. The popup shows after every Nth soft
 * currency offer dismissal. Event subscriptions made in the constructor are removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Lormero.Ads.Utils;

public class PermanentMultiplierModel : TimedOfferModel, IPermanentMultiplierModel
{
    public const string ITEM_PREFIX = "com.lormero.idlesports.permanent.boost.production";
    /// <summary>
    /// Used only when the advertisement campaign tutorial step is skipped: the badge then waits
    /// until this many attractions are built.
    /// </summary>
    public const int ATTRACTIONS_TO_UNLOCK = 2;

    private readonly IPermanentMultiplierOfferSettings offerSettings;
    private readonly IInventoryModel inventory;
    private readonly ICatalogModel catalog;
    private readonly ITutorialStepStateProvider stepStateProvider;
    private readonly ITutorialSettingsProvider tutorialSettingsProvider;
    private readonly IManagementCenterWrapper managementCenterWrapper;
    private readonly IAnalytics analytics;
    private readonly Dictionary<string, PermanentMultiplierCatalogData> offers = new Dictionary<string, PermanentMultiplierCatalogData>();
    private IManagementCenterModel managementCenter;

    /// <summary>
    /// Throws because each catalog entry carries its own id; callers go through ContainsId or the
    /// Offers keys instead.
    /// </summary>
    public override string IAPId => throw new InvalidOperationException("Offer PermanentMultiplierModel has multiple Ids.");
    public int ActiveMultiplierCount => offers.Count(x => IsActive(x.Key));
    public float ActiveMultiplier
    {
        get
        {
            // Starts at 1.0 and combines each active multiplier through Mathp.SumMultipliers; with
            // none active the result stays 1.0.
            var mult = 1.0f;

            foreach (var offer in offers)
            {
                if (IsActive(offer.Key))
                {
                    mult = Mathp.SumMultipliers(mult, offer.Value.ProductionMultiplier);
                }
            }

            return mult;
        }
    }

    public override OfferBadgeId Id => OfferBadgeId.PermanentMultiplier;
    public override int Priority => 3;
    /// <summary>
    /// With an empty offer set, All returns true, so neither the badge nor the popup shows.
    /// </summary>
    public override bool AllActive => offers.All(x => IsActive(x.Key));
    private bool IsTutorialStepSkipped
    {
        get
        {
            tutorialSettingsProvider.TryGetSettings(TutorialStepId.AdvertisementCampaignUnlock, out var settings);
            // The TryGetSettings result is ignored; missing settings leave settings null, which
            // counts as not skipped.
            return settings?.Skip == true;
        }
    }

    public IReadOnlyDictionary<string, PermanentMultiplierCatalogData> Offers => offers;

    public PermanentMultiplierModel(IPermanentMultiplierOfferSettings offerSettings, IConnectionVerifier connectionVerifier, IInventoryModel inventory, ICatalogModel catalog, IInitializableStoreListener storeListener, ITutorialStepStateProvider stepStateProvider, ITutorialSettingsProvider tutorialSettingsProvider, IManagementCenterWrapper managementCenterWrapper, IAnalytics analytics, IOfferBadgeSettings badgeSettings) : base(connectionVerifier, storeListener, badgeSettings)
    {
        this.offerSettings = offerSettings;
        this.inventory = inventory;
        this.catalog = catalog;
        this.stepStateProvider = stepStateProvider;
        this.tutorialSettingsProvider = tutorialSettingsProvider;
        this.managementCenterWrapper = managementCenterWrapper;
        this.analytics = analytics;

        managementCenterWrapper.OnManagementCenterChange += HandleManagementCenterChange;
        stepStateProvider.OnStepCompleted += HandleStepComplete;
        analytics.OnSoftCurrencyOfferDismissedReceived += EvaluateState;

        FillOffers();
        // Called once here to attach to the current management center before any change event
        // fires.
        HandleManagementCenterChange();
    }

    public override bool IsActive(string id)
    {
        return inventory.HasItem(id);
    }

    public float GetMultiplier(string id)
    {
        return offers[id].ProductionMultiplier;
    }

    private void FillOffers()
    {
        foreach (var item in catalog.GetByPrefix(ITEM_PREFIX))
        {
            // Dictionary.Add throws if the catalog returns the same id twice.
            offers.Add(item.Id, new PermanentMultiplierCatalogData(item));
        }
    }

    private void EvaluateState()
    {
        // Zero turns the popup off and also keeps the modulo below from dividing by zero.
        if (offerSettings.SoftCurrencyOfferDismissToShow == 0)        
            return;

        EvaluatePopupState();
    }

    private void EvaluatePopupState()
    {
        if (AllActive) return;

        // Example: with a setting of 3, dismissal counts of 3, 6 and 9 show the popup, while 4 or
        // 5 do not.
        var showPopup = analytics.SoftCurrencyOffersDismissed % offerSettings.SoftCurrencyOfferDismissToShow == 0;

        if (showPopup)
        {
            ShowPopup();
            EvaluateBadgeState();
        }
    }

    private void HandleStepComplete(TutorialStepId id)
    {
        if (id != TutorialStepId.AdvertisementCampaignUnlock) return;

        EvaluateBadgeState();
    }

    private void HandleManagementCenterChange()
    {
        if (managementCenter != null)
        {
            managementCenter.OnEntityBuilt -= HandleEntityBuilt;
        }

        // The handler is dropped from the previous center before attaching to the new one, so only
        // one center calls HandleEntityBuilt; Current must not be null here.
        managementCenter = managementCenterWrapper.Current;
        managementCenter.OnEntityBuilt += HandleEntityBuilt;
    }

    private void HandleEntityBuilt(WorkstationId _)
    {
        EvaluateBadgeState();
    }

    public override void EvaluateBadgeState()
    {
        if (AllActive || !CanShowTimedBadge) return;

        // A skipped tutorial step requires 2 built attractions; otherwise the step itself must be
        // complete.
        if (IsTutorialStepSkipped)
        {
            if (managementCenter.TotalAttractionsBuilt < ATTRACTIONS_TO_UNLOCK)
                return;
        }
        else
        {
            if (!stepStateProvider.IsStepComplete(TutorialStepId.AdvertisementCampaignUnlock))
                return;
        }

        ShowBadge();
    }

    protected override void InternalHandlePurchase() { }
    protected override void InternalHandleShowBadge() { }
    public override bool ContainsId(string id) => offers.ContainsKey(id);

    public override void Dispose()
    {
        base.Dispose();

        // Detaches from the last center it saw as well as from the wrapper, the tutorial and
        // analytics.
        if (managementCenter != null)
        {
            managementCenter.OnEntityBuilt -= HandleEntityBuilt;
        }

        managementCenterWrapper.OnManagementCenterChange -= HandleManagementCenterChange;
        stepStateProvider.OnStepCompleted -= HandleStepComplete;
        analytics.OnSoftCurrencyOfferDismissedReceived -= EvaluateState;
    }
}
