/// <summary>
/// Product bundle sold in the shop.
/// </summary>
public interface IShopProductBundleModel : IProductBundleIAPModel
{
}
