/*
 * Fills a preset bundle card. SetProducts looks up the no-ads, production-boost, offline-time and
 * hard-currency rewards among the bundle's products and updates each reward row, and separate
 * setters fill the title, price and value tag. Each row either shows a description or, when no
 * catalog items are found for its id, shows a check mark on the purchasedColor background.
 */
using System.Linq;
using UnityEngine;

public class PresetBundleUIContent : BasePresetBundleUIContent
{
    [SerializeField]
    private TMPro.TextMeshProUGUI title;

    [SerializeField]
    private TMPro.TextMeshProUGUI priceText;

    [SerializeField]
    private TMPro.TextMeshProUGUI valueTag;

    [SerializeField]
    private Color purchasedColor;
    
    [SerializeField]
    private Color defaultColor;

    [SerializeField]
    private string bundleId;
    
    [SerializeField]
    private PresetBundleRewardUI earnings;

    [SerializeField]
    private PresetBundleRewardUI noAds;

    [SerializeField]
    private PresetBundleRewardUI hardCurrency;

    [SerializeField]
    private PresetBundleRewardUI offlineTime;
    
    [SerializeField]
    private PresetBundleRewardUI secondaryOfflineTime;

    public string BundleId => bundleId;

    public override void SetProducts(System.Collections.Generic.IReadOnlyList<BundledProductModel> products)
    {
        // The no-ads and production-boost rows are matched by fixed product ids; offline rows and
        // hard currency get their own handling below.
        SyncReward(noAds, "com.lormero.idlesports.noads", products);
        SyncReward(earnings, "com.lormero.idlesports.permanent.boost.production", products);
        SyncOffline(products);
        SyncHc(products);
    }

    public void SetTitle(string text)
    {
        title.text = text;
    }

    public void SetPrice(string price)
    {
        priceText.text = price;
    }

    public void SetValueTag(string text)
    {
        valueTag.text = text;
    }

    private void SyncOffline(System.Collections.Generic.IReadOnlyList<BundledProductModel> products)
    {
        // Keeps only products of Type Product whose reward id starts with the offline-boost
        // prefix, in the order the list gives them.
        string[] array = (from x in products
        where x.Type == BundledProductType.Product
        select x.Reward.ProductReward.Id into x
        where x.StartsWith("com.lormero.idlesports.permanent.boost.offline")
        select x).ToArray();
        // The first matching id goes to the main offline row and the second to the secondary row;
        // any further matches are not shown.
        if (array.Length != 0)
        {
            SyncReward(offlineTime, array[0], products);
        }
        else if (offlineTime != null)
        {
            // With no match, the literal id "null" is looked up, so the row is still refreshed and
            // does not keep content from an earlier bundle.
            SyncReward(offlineTime, "null", products);
        }

        if (array.Length > 1)
        {
            SyncReward(secondaryOfflineTime, array[1], products);
        }
        else if (secondaryOfflineTime != null)
        {
            SyncReward(secondaryOfflineTime, "null", products);
        }
    }

    /// <summary>
    /// Any row may be left unassigned; the whole row and each of its parts are null-checked, so a
    /// card can show only some rewards.
    /// </summary>
    private void SyncReward(PresetBundleRewardUI ui, string prefix, System.Collections.Generic.IReadOnlyList<BundledProductModel> products)
    {
        if (ui == null)
        {
            return;
        }

        // A null result drives all three parts: the text is hidden, the check mark is shown and
        // the background takes purchasedColor; otherwise the text gets the description, the check
        // is hidden and defaultColor is used.
        CatalogItemData[] catalogProducts = GetCatalogProducts(prefix, products);
        if (ui.Text != null)
        {
            if (catalogProducts != null)
            {
                ui.Text.text = GetProductDescription(catalogProducts);
            }

            ui.Text.SetActive(catalogProducts != null);
        }
        if (ui.Check != null)
        {
            ui.Check.SetActive(catalogProducts == null);
        }
        if (ui.CheckBackground != null)
        {
            ui.CheckBackground.color = ((catalogProducts == null) ? purchasedColor : defaultColor);
        }
    }

    private void SyncHc(System.Collections.Generic.IReadOnlyList<BundledProductModel> products)
    {
        var hardCurrencyReward = GetHardCurrencyReward(products);
        // The hard-currency row is written every time, from the reward the base class extracts
        // from the products.
        hardCurrency.Text.text = GetHardCurrencyDescription(hardCurrencyReward);
    }
}
