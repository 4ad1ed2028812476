/// <summary>
/// Offer badge reporting the ShopProductBundle badge id.
/// </summary>
public class ShopProductBundleBadgeUIView : BaseOfferBadge
{
    public override OfferBadgeId Id => OfferBadgeId.ShopProductBundle;
}
