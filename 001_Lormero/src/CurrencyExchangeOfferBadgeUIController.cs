/// <summary>
/// Adds nothing to the base badge controller except narrowing its model to a currency-exchange
/// offer.
/// </summary>
public class CurrencyExchangeOfferBadgeUIController : BaseOfferBadgeUIController
{
    public CurrencyExchangeOfferBadgeUIController(CurrencyExchangeOfferModel model, ILazy<BaseOfferBadge> view)
        : base(model, view)
    {
    }
}
