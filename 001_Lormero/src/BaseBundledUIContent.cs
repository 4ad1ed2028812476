/*
 * Fills the rows of a bundle offer with reward icons and descriptions, taken from the bundle's
 * reward models. SyncProductView handles two cases. A currency reward shows the hard-currency icon
 * and an emoji amount. A product reward shows its IAP icon and catalog description.
 * GetProductDescription groups catalog items by ID prefix. Offline-time boosts sum their time
 * increase, production boosts get one combined percentage, and any other mix uses the first item's
 * translated name. Subclasses implement SetProducts and call these helpers for each row or preset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using Lormero;
using Formatters = Lormero.Formatters;
using UnityEngine;

public abstract class BaseBundledUIContent : MonoBehaviour
{
    private const string PermanentBoostOfflineTimePrefix = "com.lormero.idlesports.permanent.boost.offline";
    private const string PermanentBoostProductionPrefix = "com.lormero.idlesports.permanent.boost.production";

    /// <summary>
    /// Initializes the bundled product UI content with the specified products.
    /// </summary>
    /// <param name="products">The bundled products to be display.</param>
    public abstract void SetProducts(IReadOnlyList<BundledProductModel> products);

    /// <summary>
    /// Synchronizes the product view with the specified bundle product model.
    /// </summary>
    /// <param name="view">The bundled product UI view.</param>
    /// <param name="model">The bundled product model.</param>
    protected void SyncProductView(BundledProductUIView view, BundledProductModel model)
    {
        // A currency reward wins. When it is set, the product reward is never read and the
        // duration marker is hidden.
        if (model.Reward.CurrencyReward != null)
        {
            view.SetIcon(ResourcesDatabase<CurrencyDatabase>.Instance.Get(MapId.Invalid, CurrencyType.Hard).AlternativeIcon);
            view.SetDescription(GetHardCurrencyDescription(model.Reward.CurrencyReward.CurrencyAmount));
            view.SetDurationContainerActive(false);
            return;
        }

        view.SetIcon(ResourcesDatabase<IAPIconDatabase>.Instance.GetById(model.Reward.ProductReward.Id).Icon);
        view.SetDescription(GetProductDescription(GameSession.Current.ItemCatalog.GetItem(model.Reward.ProductReward.Id)));
        // The duration marker is shown only for IDs that start with one of the two permanent boost
        // prefixes.
        view.SetDurationContainerActive(HasDuration(model.Reward.ProductReward.Id));
    }

    private bool HasDuration(string id)
    {
        return id.StartsWith(PermanentBoostOfflineTimePrefix) ||
               id.StartsWith(PermanentBoostProductionPrefix);
    }

    protected string GetHardCurrencyDescription(Number amount)
    {
        return new CurrencyInfo(amount, CurrencyType.Hard, MapId.Invalid).ToEmojiString();
    }

    private readonly LocalizedText earningsText = new LocalizedText("Main/iap_earnings_bundle_description_2");
    private readonly LocalizedText offlineText = new LocalizedText("Main/iap_offline_time_bundle_description_2");

    protected string GetProductDescription(params CatalogItemData[] catalogItems)
    {
        // All is true for an empty array, so a call with no items takes this branch and formats a
        // total of zero. The final fallback is never reached in that case.
        if (catalogItems.All(x => x.Id.StartsWith(PermanentBoostOfflineTimePrefix)))
        {
            // The offline time increases of all items are added together. For example, two items
            // of 3600 each give 7200, which is formatted as a single time unit.
            var time = catalogItems.Sum(x => (long)x.CustomData["offlineTimeIncrease"]);
            return offlineText.Format(Formatters.TimeFormatter.FormatSingleUnit(time));
        }

        if (catalogItems.All(x => x.Id.StartsWith(PermanentBoostProductionPrefix)))
        {
            return earningsText.Format(GetProductionMultiplier(catalogItems));
        }

        // Items that are mixed or of another kind show only the first item's localized name. The
        // other items are ignored.
        return LocalizationManager.GetTranslation(catalogItems[0].Name);
    }

    /// <summary>
    /// Sums the items' productionMultiplier values through Mathp.SumMultipliers. It then subtracts
    /// the number of items not yet active on the permanent multiplier model, or 1 when all are
    /// active, and formats the result as a whole-number percent. For example, with a summed value
    /// of 2.5 and one of two items owned, one is purchasable and 1.5 is formatted.
    /// </summary>
    private string GetProductionMultiplier(CatalogItemData[] catalogItems)
    {
        var permanentMultiplierModel = GameSession.Current.IAPManager.OfferManager.PermanentMultiplier;
        var multiplier = Mathp.SumMultipliers(catalogItems.Select(x => Convert.ToSingle(x.CustomData["productionMultiplier"])));
        var ownedItems = catalogItems.Count(x => permanentMultiplierModel.IsActive(x.Id));
        var purchasableItems = catalogItems.Length - ownedItems;
        // When everything is already owned, 1 is subtracted instead of zero.
        if (purchasableItems == 0)
        {
            multiplier -= 1;
        }
        else
        {
            multiplier -= purchasableItems;
        }

        return Formatters.NumberFormatter.ToPercentString(multiplier, false, 0);
    }
}
