/// <summary>
/// Two ways to accept an offer: Ad (0) or HardCurrency (1); the default value is Ad.
/// </summary>
public enum OfferAcceptType
{
	Ad,
	HardCurrency
}
