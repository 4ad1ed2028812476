/// <summary>
/// Cyclic form of the currency exchange offer, whose timing comes from BaseCyclicOfferModel. It
/// acts only when settings.UseVariant is true, the case in which CurrencyExchangeOfferModel returns
/// early, and only once the ShopEpicUpgrade step is complete or set to skip. TriggerOffer picks a
/// random exchange before handing on to the base, and From and To read that pick, turning its
/// relative price and payout into absolute amounts with the current generation info. GrantReward
/// spends From; if that fails it declines the offer, which also logs the dismissal, and earns
/// nothing. Otherwise it earns To before the base grant.
/// </summary>
public class CurrencyExchangeCyclicOfferModel : BaseCyclicOfferModel
{
	public AbsoluteCurrency From => AbsoluteCurrency.FromRelativeCurrency(currencyGenerationInfoProvider.CurrencyGenerationInfo, activeOffer.PriceAmount, activeOffer.PriceType);
	public AbsoluteCurrency To => AbsoluteCurrency.FromRelativeCurrency(currencyGenerationInfoProvider.CurrencyGenerationInfo, activeOffer.PayoutAmount, activeOffer.PayoutType);
	
	private bool IsTutorialStepSkipped
	{
		get
		{
			tutorialSettingsProvider.TryGetSettings(TutorialStepId.ShopEpicUpgrade, out var shopThemeTutorialSettings);

			return shopThemeTutorialSettings?.Skip == true;
		}
	}
	
	private readonly ICurrencyExchangeOfferSettings settings;
	private readonly ICurrencyGenerationInfoProvider currencyGenerationInfoProvider;
	private readonly ITutorialStepStateProvider tutorialStepState;
	private readonly ITutorialSettingsProvider tutorialSettingsProvider;
	private readonly IAnalytics analytics;
	private CurrencyExchangeData activeOffer;
	
	public CurrencyExchangeCyclicOfferModel(ICurrencyExchangeOfferSettings settings, 
		ICurrencyGenerationInfoProvider currencyGenerationInfoProvider, 
		ITutorialStepStateProvider tutorialStepState, 
		ITutorialSettingsProvider tutorialSettingsProvider, 
		ICoroutineRunner runner, 
		IAnalytics analytics) : base(settings, runner)
	{
		this.settings = settings;
		this.currencyGenerationInfoProvider = currencyGenerationInfoProvider;
		this.tutorialStepState = tutorialStepState;
		this.tutorialSettingsProvider = tutorialSettingsProvider;
		this.analytics = analytics;
	}

	protected override void TriggerOffer()
	{
		if (!settings.UseVariant)
		{
			return;
		}
		if (!IsTutorialStepSkipped && !tutorialStepState.IsStepComplete(TutorialStepId.ShopEpicUpgrade))
		{
			return;
		}
		
		
		activeOffer = settings.ExchangeSettings.Random();
		base.TriggerOffer();
	}

	protected override void GrantReward()
	{
		if (!From.Spend())
		{
			DeclineOffer();
			return;
		}
		
		To.Earn(CurrencyEarnSource.CurrencyExchange);
		base.GrantReward();
	}
	
	public override void DeclineOffer()
	{
		base.DeclineOffer();
		analytics.OnSoftCurrencyOfferDismissed();
	}
}
