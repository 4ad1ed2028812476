/// <summary>
/// Offer badge whose identity is the increased offline time badge id.
/// </summary>
public class IncreasedOfflineTimeBadgeUIView : BaseOfferBadge
{
    public override OfferBadgeId Id => OfferBadgeId.IncreasedOfflineTime;
}
