/// <summary>
/// Numbered from 1 (NoAds) to 7, so the default value 0 names no badge.
/// </summary>
public enum OfferBadgeId
{
	NoAds = 1,
	PermanentMultiplier,
	IncreasedOfflineTime,
	DailyReward,
	CurrencyExchange,
	ShopProductBundle,
	SpecialOfferBundle
}
