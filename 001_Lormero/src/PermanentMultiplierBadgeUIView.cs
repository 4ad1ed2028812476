/// <summary>
/// Offer badge reporting the PermanentMultiplier badge id.
/// </summary>
public class PermanentMultiplierBadgeUIView : BaseOfferBadge
{
    public override OfferBadgeId Id => OfferBadgeId.PermanentMultiplier;
}
