/// <summary>
/// Timed offer badge for the permanent multiplier model, with all behavior inherited from
/// TimedOfferBadgeUIController.
/// </summary>
public class PermanentMultiplierBadgeUIController : TimedOfferBadgeUIController
{
    public PermanentMultiplierBadgeUIController(
        IPermanentMultiplierModel model, 
        ILazy<BaseOfferBadge> view, 
        IOfferBadgeSettings settings) : base(model, view, settings)
    {
    }
}
