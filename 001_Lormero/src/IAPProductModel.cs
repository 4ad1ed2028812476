/*
 * Base for product models. Id and visibility come from the IAP settings entry, and price text and
 * value come from the store product's localized metadata. Subclasses supply the reward text and
 * icon.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public abstract class IAPProductModel : IIAPProductModel
{
    public string Id => data.Id;
    public virtual string PriceText => product.metadata.localizedPriceString;
    public decimal LocalizedPrice => product.metadata.localizedPrice;
    public virtual  bool Visible => data.Visible;
    public abstract string RewardText { get; }
    public abstract Sprite Icon { get; }

    protected readonly Product product;
    protected readonly IAPData data;

    public IAPProductModel(Product product, IAPData data)
    {
        this.product = product;
        this.data = data;
    }
}
