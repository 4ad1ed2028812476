/*
 * Manages the no-ads purchase offer. Owning ITEM_ID in the inventory makes it active, switches the
 * ad manager to its no-ads provider, and applies the configured cooldown multiplier. Until then,
 * each ad watched or dismissed that analytics reports re-checks whether to show a badge and
 * whether to show a popup. The popup is either the first one, triggered by watch or dismiss
 * thresholds, or a repeat on every AdsWatchedTrigger-th watch. Showing a popup sets the saved
 * FirstPopupSeen flag, and Dispose removes both analytics subscriptions.
 */
using Lormero.Ads.Core;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using Lormero.Ads.Utils;

public class NoAdsModel : TimedOfferModel, INoAdsModel
{
    public override string IAPId => ITEM_ID;
    /// <summary>
    /// Returns 1 when the item is not owned, so callers can multiply cooldowns in every case; for
    /// example, with a setting of 0.5, an owner gets 0.5 instead of 1.
    /// </summary>
    public float ActiveCooldownMultiplier
    {
        get
        {
            if (!IsActive())
            {
                return 1f;
            }

            return settings.CooldownMultiplier;
        }
    }

    public float CooldownMultiplier => settings.CooldownMultiplier;
    public override OfferBadgeId Id => OfferBadgeId.NoAds;
    public override int Priority => 4;
    public override bool AllActive => IsActive();

    public const string ITEM_ID = "com.lormero.idlesports.noads";
    public const int MINIMUM_ADS_WATCHED = 10;
    
    private readonly Lormero.Ads.Core.IAdManager adManager;
    private readonly IInventoryModel inventory;
    private readonly IAnalytics analytics;
    private readonly INoAdsSettings settings;
    private readonly NoAdsData data;

    public NoAdsModel(IConnectionVerifier connectionVerifier, Lormero.Ads.Core.IAdManager adManager, IInitializableStoreListener storeListener,
        IInventoryModel inventory, IAnalytics analytics, INoAdsSettings settings, NoAdsData data, IOfferBadgeSettings badgeSettings) : base(connectionVerifier, storeListener, badgeSettings)
    {
        this.adManager = adManager;
        this.inventory = inventory;
        this.analytics = analytics;
        this.settings = settings;
        this.data = data;

        analytics.OnAdDismissedReceived += EvaluateState;
        analytics.OnAdWatchedReceived += EvaluateState;

        // Applies the no-ads provider at once when the item is already owned as the model is
        // built.
        if (IsActive())
        {
            adManager.SetNoAdsProvider();
        }
    }

    public override void EvaluateBadgeState()
    {
        if (EvaluteBadgeUnlocked())
        {
            ShowBadge();
        }
    }

    public bool IsActive()
    {
        return inventory.HasItem(ITEM_ID);
    }

    public override bool IsActive(string id)
    {
        return IsActive();
    }

    private void EvaluateState()
    {
        if (EvaluteBadgeUnlocked())
        {
            ShowBadge();
        }

        // The || short-circuits, so the sequential check runs only when the first-popup check
        // fails.
        if (EvaluateFirstPopup() || EvaluateSequentialPopups())
        {
            ShowPopup();
        }
    }

    protected override void InternalHandleShowBadge()
    {
    }

    protected override void InternalHandleShowPopup()
    {
        base.InternalHandleShowPopup();

        // This is set after the base handling. From then on the first-popup path stays off, and
        // the badge can unlock without the dismiss threshold.
        data.FirstPopupSeen = true;
    }

    protected override void InternalHandlePurchase()
    {
        adManager.SetNoAdsProvider();
    }

    private bool EvaluteBadgeUnlocked()
    {
        if (IsActive())
        {
            return false;
        }

        if (!CanShowTimedBadge)
        {
            return false;
        }

        // Enough dismisses unlock the badge even before the first popup has been seen; otherwise
        // the badge waits for that popup.
        if (analytics.TotalAdsDismissed >= settings.AdsDismissesToEnableBadge)
        {
            return true;
        }

        if (!data.FirstPopupSeen)
        {
            return false;
        }

        return true;
    }

    private bool EvaluateFirstPopup()
    {
        if (IsActive())
        {
            return false;
        }

        if (data.FirstPopupSeen)
        {
            return false;
        }

        bool canShowByDismisses = analytics.TotalAdsDismissed >= settings.AdsDismissesToEnable;
        bool canShowByAdsWatched = analytics.TotalAdsWatched >= settings.AdsWatchedToEnable;

        return canShowByDismisses || canShowByAdsWatched;
    }

    private bool EvaluateSequentialPopups()
    {
        if (IsActive())
        {
            return false;
        }

        // Example: with AdsWatchedTrigger 5, popups repeat at 10, 15 and 20 watched ads, and
        // counts below 10 never repeat. AdsWatchedTrigger must be non-zero, because modulo by zero
        // throws.
        if (analytics.TotalAdsWatched < MINIMUM_ADS_WATCHED)
        {
            return false;
        }

        bool canShow = analytics.TotalAdsWatched % settings.AdsWatchedTrigger == 0;

        return canShow;
    }
    
    public override bool ContainsId(string id)
    {
        return id == ITEM_ID;
    }

    public override void Dispose()
    {
        base.Dispose();
        analytics.OnAdDismissedReceived -= EvaluateState;
        analytics.OnAdWatchedReceived -= EvaluateState;
    }
}
