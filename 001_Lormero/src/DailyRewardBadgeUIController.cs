/// <summary>
/// Offer badge controller for the daily reward model, adding nothing to BaseOfferBadgeUIController.
/// </summary>
public class DailyRewardBadgeUIController : BaseOfferBadgeUIController
{
    public DailyRewardBadgeUIController (DailyRewardModel model, ILazy<BaseOfferBadge> view) : base(model, view)
    {
    }
}
