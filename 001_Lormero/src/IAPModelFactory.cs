/*
 * Chooses a product model class from an IAP entry's id. No-ads needs an exact match; hard
 * currency, permanent offline boosts, permanent production boosts and bundles match by prefix. Any
 * other id yields null.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPModelFactory : IIAPModelFactory
{
    private readonly IWalletsProvider wallets;

    public IAPModelFactory(IWalletsProvider wallets)
    {
        this.wallets = wallets;
    }

    public IIAPProductModel Create(IAPData productData, Product product)
    {
        string id = productData.Id;

        // Checks run top to bottom, so an id that matches several prefixes gets the first matching
        // model.
        if (id.StartsWith(HardCurrencyIAPModel.ITEM_PREFIX))
        {
            return new HardCurrencyIAPModel(wallets, product, productData);
        }

        if (id == "com.lormero.idlesports.noads")
        {
            return new NoAdsIAPProductModel(product, productData);
        }

        if (id.StartsWith("com.lormero.idlesports.permanent.boost.offline"))
        {
            return new IncreasedOfflineTimeIAPProductModel(product, productData);
        }

        if (id.StartsWith("com.lormero.idlesports.permanent.boost.production"))
        {
            return new PermanentMultiplierIAPProductModel(product, productData);
        }

        if (id.StartsWith("com.lormero.idlesports.bundle"))
        {
            return ShopProductBundleModelFactory.Create(product, productData);
        }

        return null;
    }
}
