/// <summary>
/// Offer badge whose identity is the daily reward badge id.
/// </summary>
public class DailyRewardBadgeUIView : BaseOfferBadge
{
    public override OfferBadgeId Id => OfferBadgeId.DailyReward;
}
