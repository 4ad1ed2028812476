/// <summary>
/// Timed offer badge for the no-ads model, inheriting everything from TimedOfferBadgeUIController.
/// </summary>
public class NoAdsBadgeUIController : TimedOfferBadgeUIController
{
    public NoAdsBadgeUIController(
        INoAdsModel model, 
        ILazy<BaseOfferBadge> view, 
        IOfferBadgeSettings settings) : base(model, view, settings)
    {
    }
}
