/// <summary>
/// Offer badge whose identity is the no-ads badge id.
/// </summary>
public class NoAdsBadgeUIView : BaseOfferBadge
{
    public override OfferBadgeId Id => OfferBadgeId.NoAds; 
}
