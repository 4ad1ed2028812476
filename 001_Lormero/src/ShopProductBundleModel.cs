/*
 * Shop bundle with an empty RewardText and an icon looked up by ProductId; all bundle logic is
 * inherited. SPECIAL_OFFER is the id substring that marks special offer bundles.
 */
using UnityEngine.Purchasing;

public class ShopProductBundleModel : BaseProductBundleModel, IShopProductBundleModel
{
	public const string SPECIAL_OFFER = "specialoffer";

	public override string RewardText => "";
	public override UnityEngine.Sprite Icon => ResourcesDatabase<IAPSpriteDatabase>.Instance.GetProductSprite(ProductId);

	public ShopProductBundleModel(Product product, IAPData data, IInitializableStoreListener storeListener,
		IInventoryModel inventory, IIAPProductManagerModel productManagerModel)
		: base(product, data, storeListener, inventory, productManagerModel)
	{
	}
}
