/*
 * Abstract base for store products that grant inventory items; it passes construction through to
 * IAPProductModel.
 */
using UnityEngine.Purchasing;

public abstract class InventoryItemIAPProductModel : IAPProductModel
{
    public InventoryItemIAPProductModel(Product product, IAPData data)
        : base(product, data)
    {
    }
}
