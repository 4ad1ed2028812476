/// <summary>
/// Offer badge whose identity is the currency exchange badge id.
/// </summary>
public class CurrencyExchangeBadgeUIView : BaseOfferBadge
{
    public override OfferBadgeId Id => OfferBadgeId.CurrencyExchange;
}
