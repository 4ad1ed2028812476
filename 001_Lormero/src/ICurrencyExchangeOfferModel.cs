/// <summary>
/// Offer that trades one currency for another.
/// </summary>
public interface ICurrencyExchangeOfferModel : IProductOffer
{
}
