/*
 * Store product model for the no-ads purchase, with empty reward text and an icon looked up by
 * product id.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class NoAdsIAPProductModel : InventoryItemIAPProductModel
{
    public override string RewardText => "";
    public override Sprite Icon => ResourcesDatabase<InventoryItemDatabase>.Instance.GetById(data.Id).Sprite;

    public NoAdsIAPProductModel(Product product, IAPData data) : base(product, data)
    {
    }
}
