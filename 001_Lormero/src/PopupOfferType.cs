/// <summary>
/// Six offer kinds for popups, numbered 0 (IncreasedOfflineTime) to 5 (HardCurrency).
/// </summary>
public enum PopupOfferType
{
	IncreasedOfflineTime,
	NoAds,
	PermanentMultiplier,
	RandomBundle,
	FeatureBundle,
	HardCurrency
}
