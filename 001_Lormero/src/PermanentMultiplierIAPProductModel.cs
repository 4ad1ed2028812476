/*
 * IAP product model for permanent multiplier items, with empty reward text and an icon looked up
 * by the product data id.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PermanentMultiplierIAPProductModel : InventoryItemIAPProductModel
{
    public override string RewardText => "";
    public override Sprite Icon => ResourcesDatabase<InventoryItemDatabase>.Instance.GetById(data.Id).Sprite;

    public PermanentMultiplierIAPProductModel(Product product, IAPData data) : base(product, data)
    {
    }
}
