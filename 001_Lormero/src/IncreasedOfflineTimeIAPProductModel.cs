/*
 * Store product model for an offline-time boost, with empty reward text and an icon taken from the
 * inventory database by the product's id.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IncreasedOfflineTimeIAPProductModel : InventoryItemIAPProductModel
{
    public override string RewardText => "";
    public override Sprite Icon => ResourcesDatabase<InventoryItemDatabase>.Instance.GetById(data.Id).Sprite;

    public IncreasedOfflineTimeIAPProductModel(Product product, IAPData data) : base(product, data)
    {
    }
}
