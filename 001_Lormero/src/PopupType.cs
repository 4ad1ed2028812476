/// <summary>
/// Four popup kinds, IdleReward 0 through CurrencyExchange 3; the default value is IdleReward.
/// </summary>
public enum PopupType
{
	IdleReward,
	InvestorReward,
	AdCampaign,
	CurrencyExchange
}
