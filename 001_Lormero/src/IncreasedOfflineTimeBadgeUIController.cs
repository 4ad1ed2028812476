/// <summary>
/// Timed offer badge for the increased offline time model; all behavior comes from
/// TimedOfferBadgeUIController.
/// </summary>
public class IncreasedOfflineTimeBadgeUIController : TimedOfferBadgeUIController
{
    public IncreasedOfflineTimeBadgeUIController(
        IIncreasedOfflineTimeModel model, 
        ILazy<BaseOfferBadge> view, 
        IOfferBadgeSettings settings) : base(model, view, settings)
    {
    }
}
