/*
 * Creates a product model from IAP data and a Unity product.
 */
using UnityEngine.Purchasing;

public interface IIAPModelFactory
{
    IIAPProductModel Create(IAPData productData, Product product);
}
