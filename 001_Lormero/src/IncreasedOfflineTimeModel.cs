/*
 * Offers a set of permanent offline-time boosts, one for each catalog item whose id begins with
 * ITEM_PREFIX; a boost counts as owned when the inventory holds it. The offers dictionary is
 * filled once, in the constructor. After that the model listens to idle reward interactions, and
 * on each one it may show a popup every Nth interaction and a badge, until all boosts are owned.
 * It also reports the offline-time cap with every boost added, and the extra time from owned
 * boosts. Dispose removes the analytics subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;
using Lormero.Ads.Utils;

public class IncreasedOfflineTimeModel : TimedOfferModel, IIncreasedOfflineTimeModel
{
    /// <summary>
    /// Reading this always throws, since the offer spans several product ids.
    /// </summary>
    public override string IAPId => throw new InvalidOperationException("Offer IncreasedOfflineTimeModel has multiple Ids.");
    /// <summary>
    /// Sums only the owned boosts: with boosts of 2 and 4 and only the first owned, the result is
    /// 2.
    /// </summary>
    public float ActiveMaxOfflineTimeIncrease
    {
        get
        {
            float increase = 0f;

            foreach (KeyValuePair<string, IncreasedOfflineTimeCatalogData> kvp in offers)
            {
                if (IsActive(kvp.Key))
                {
                    increase += kvp.Value.OfflineTimeIncrease;
                }
            }

            return increase;
        }
    }

    /// <summary>
    /// Adds every boost, owned or not, to the base cap: a base of 8 with boosts of 2 and 4 gives
    /// 14.
    /// </summary>
    public float MaxOfflineTime
    {
        get
        {
            float totalIncrease = 0;

            foreach (KeyValuePair<string, IncreasedOfflineTimeCatalogData> kvp in offers)
            {
                totalIncrease += kvp.Value.OfflineTimeIncrease;
            }

            return idleRewardSettings.MaxOfflineTime + totalIncrease;
        }
    }
    /// <summary>
    /// With no offers, All returns true, so the offer counts as fully owned and neither popup nor
    /// badge is shown.
    /// </summary>
    public override bool AllActive => offers.All(x => IsActive(x.Key));
    public override OfferBadgeId Id => OfferBadgeId.IncreasedOfflineTime;
    public override int Priority => 2;

    public const string ITEM_PREFIX = "com.lormero.idlesports.permanent.boost.offline";

    public System.Collections.Generic.IReadOnlyDictionary<string, IncreasedOfflineTimeCatalogData> Offers => offers;

    private readonly System.Collections.Generic.Dictionary<string, IncreasedOfflineTimeCatalogData> offers =
        new System.Collections.Generic.Dictionary<string, IncreasedOfflineTimeCatalogData>();

    private readonly IInventoryModel inventory;
    private readonly IIdleRewardSettings idleRewardSettings;
    private readonly IAnalytics analytics;
    private readonly IIncreasedOfflineTimeOfferSettings offerSettings;
    private readonly ICatalogModel catalog;

    public IncreasedOfflineTimeModel(IConnectionVerifier connectionVerifier, IInventoryModel inventory,
        ICatalogModel catalog, IIdleRewardSettings idleRewardSettings, IIncreasedOfflineTimeOfferSettings offerSettings,
        IInitializableStoreListener storeListener, IAnalytics analytics, IOfferBadgeSettings badgeSettings)
        : base(connectionVerifier, storeListener, badgeSettings)
    {
        this.inventory = inventory;
        this.idleRewardSettings = idleRewardSettings;
        this.analytics = analytics;
        this.offerSettings = offerSettings;
        this.catalog = catalog;

        FillOffers();

        analytics.OnIdleRewardInteractionReceived += EvaluateState;
    }

    public override void EvaluateBadgeState()
    {
        if (AllActive || analytics.IdleRewardInteractionCount < 1 || !CanShowTimedBadge)
        {
            return;
        }

        ShowBadge();
    }

    public override bool IsActive(string id)
    {
        return inventory.HasItem(id);
    }

    public float GetMaxOfflineTimeIncreased(string id)
    {
        // The indexer throws KeyNotFoundException for an id that is not in the catalog.
        return offers[id].OfflineTimeIncrease;
    }

    private void FillOffers()
    {
        foreach (CatalogItemData data in catalog.GetByPrefix(ITEM_PREFIX))
        {
            // Dictionary.Add throws ArgumentException if the catalog returns the same id twice.
            offers.Add(data.Id, new IncreasedOfflineTimeCatalogData(data));
        }
    }

    private void EvaluateState()
    {
        // A value of 0 turns the offer off, and it also keeps the modulo in EvaluatePopupState
        // from dividing by zero.
        if (offerSettings.IdleRewardsCollectedToShow == 0)
        {
            return;
        }

        EvaluatePopupState();
        EvaluateBadgeState();
    }

    private void EvaluatePopupState()
    {
        if (AllActive)
        {
            return;
        }

        // With a setting of 3, the popup shows at interaction counts 3, 6, 9 and so on.
        if (analytics.IdleRewardInteractionCount % offerSettings.IdleRewardsCollectedToShow == 0)
        {
            ShowPopup();
        }
    }

    protected override void InternalHandlePurchase()
    {
    }

    protected override void InternalHandleShowBadge()
    {
    }

    public override bool ContainsId(string id)
    {
        return offers.ContainsKey(id);
    }

    public override void Dispose()
    {
        base.Dispose();
        analytics.OnIdleRewardInteractionReceived -= EvaluateState;
    }
}
