/*
 * Timed soft currency exchange offer, active only when settings.UseVariant is false. A one-second
 * coroutine, store events, tutorial step completion and built entities all call
 * EvaluateBadgeState. It picks a random exchange and shows the badge once the tutorial gate, the
 * cooldown after the last accept or decline, and a span without any wallet spending have all
 * passed. The wallet and management center subscriptions are swapped whenever their providers
 * report a change. Accepting spends From and earns To with no store purchase, then reuses the base
 * completion path.
 */
using System;
using System.Collections;
using Lormero;
using UnityEngine;
using UnityEngine.Purchasing;
using Lormero.Ads.Utils;

public class CurrencyExchangeOfferModel : BaseOfferModel, ICurrencyExchangeOfferModel
{
	public const string ITEM_ID = "SoftCurrencyOffer";
	public const int ATTRACTIONS_TO_UNLOCK = 2;

	public override string IAPId => ITEM_ID;
	public override OfferBadgeId Id { get; } = OfferBadgeId.CurrencyExchange;
	public override int Priority => 0;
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
	public override bool AllActive => IsActive();

	private readonly ICurrencyExchangeOfferSettings settings;
	private readonly ISoftCurrencyWalletProvider walletProvider;
	private readonly ITimeProvider timeProvider;
	private readonly ICurrencyGenerationInfoProvider currencyGenerationInfoProvider;

	private readonly UniqueCoroutine timerRoutine;
	private readonly ITutorialStepStateProvider tutorialStepState;
	private readonly IAnalytics analytics;
	private readonly ITutorialSettingsProvider tutorialSettingsProvider;
	private readonly IManagementCenterWrapper managementCenterWrapper;

	private IManagementCenterModel managementCenter;
	private CurrencyExchangeData activeOffer;
	private ISoftCurrencyWalletModel activeWallet;

	/// <summary>
	/// Set to now plus Cooldown on accept or decline; it starts at 0, so only the spend window
	/// delays the first offer.
	/// </summary>
	private float cooldownEndTime;
	private float spendCooldownEndTime;
	private bool isActive;

	public CurrencyExchangeOfferModel(IConnectionVerifier connectionVerifier, IInitializableStoreListener storeListener,
		ICoroutineRunner runner, ICurrencyExchangeOfferSettings settings,
		ISoftCurrencyWalletProvider walletProvider, ITimeProvider timeProvider,
		ICurrencyGenerationInfoProvider currencyGenerationInfoProvider,
		ITutorialStepStateProvider tutorialStepState, ITutorialSettingsProvider tutorialSettingsProvider,
		IManagementCenterWrapper managementCenterWrapper, IAnalytics analytics)
		: base(connectionVerifier, storeListener)
	{
		this.settings = settings;
		this.walletProvider = walletProvider;
		this.timeProvider = timeProvider;
		this.currencyGenerationInfoProvider = currencyGenerationInfoProvider;
		this.tutorialStepState = tutorialStepState;
		this.analytics = analytics;
		this.tutorialSettingsProvider = tutorialSettingsProvider;
		this.managementCenterWrapper = managementCenterWrapper;
		this.managementCenterWrapper.OnManagementCenterChange += HandleManagementCenterChange;
		tutorialStepState.OnStepCompleted += HandleStepComplete;

		// Must run before the timer starts, since EvaluateBadgeState reads managementCenter when
		// the tutorial step is skipped.
		HandleManagementCenterChange();

		timerRoutine = new UniqueCoroutine(runner);

		// The offer cannot appear until MaxTimeWithoutSpend passes with no spending, and OnSpend
		// pushes this forward; with 60 and a spend at time 100, the earliest pass that can show it
		// is at 160.
		spendCooldownEndTime = timeProvider.Time + settings.MaxTimeWithoutSpend;

		walletProvider.OnActiveSoftCurrencyWalletChange += OnActiveSoftCurrencyWalletChange;
		OnActiveSoftCurrencyWalletChange();

		timerRoutine.Start(TimerRoutine());
	}

	public override bool IsActive(string id = null)
	{
		return isActive;
	}

	public override void AcceptOffer(string id = null)
	{
		// If the price cannot be paid nothing changes and the offer stays active.
		if (!From.Spend())
		{
			return;
		}

		To.Earn(CurrencyEarnSource.CurrencyExchange);

		// isActive is still true here, so the EvaluateBadgeState inside OnPurchaseComplete stops
		// at the IsActive check instead of picking a new offer; the cooldown set next then delays
		// the following one.
		OnPurchaseComplete(id);

		cooldownEndTime = timeProvider.Time + settings.Cooldown;
		isActive = false;
	}

	public void DeclineOffer()
	{
		analytics.OnSoftCurrencyOfferDismissed();

		cooldownEndTime = timeProvider.Time + settings.Cooldown;
		isActive = false;

		HideOffer();
	}

	public override void EvaluateBadgeState()
	{
		// CurrencyExchangeCyclicOfferModel acts only when UseVariant is true, so the two models
		// split the cases.
		if (settings.UseVariant)
		{
			return;
		}

		// Example: with the step skipped and one attraction built this returns; when not skipped,
		// the step must be complete whatever the attraction count.
		if (IsTutorialStepSkipped)
		{
			if (managementCenter.TotalAttractionsBuilt < ATTRACTIONS_TO_UNLOCK)
			{
				return;
			}
		}
		else if (!tutorialStepState.IsStepComplete(TutorialStepId.ShopEpicUpgrade))
		{
			return;
		}

		if (timeProvider.Time < cooldownEndTime)
		{
			return;
		}

		if (timeProvider.Time < spendCooldownEndTime)
		{
			return;
		}


		if (IsActive())
		{
			return;
		}

		activeOffer = settings.ExchangeSettings.Random();

		// isActive is set even when ShowBadge returns early for a missing store or connection, and
		// later passes then stop at the IsActive check until the offer is accepted or declined.
		isActive = true;

		ShowBadge();
	}

	private void HandleStepComplete(TutorialStepId id)
	{
		if (id == TutorialStepId.ShopEpicUpgrade)
		{
			EvaluateBadgeState();
		}
	}

	private void HandleManagementCenterChange()
	{
		if (managementCenter != null)
		{
			managementCenter.OnEntityBuilt -= HandleEntityBuilt;
		}

		managementCenter = managementCenterWrapper.Current;
		// managementCenterWrapper.Current must not be null here.
		managementCenter.OnEntityBuilt += HandleEntityBuilt;
	}

	private void OnActiveSoftCurrencyWalletChange()
	{
		if (activeWallet != null)
		{
			RemoveWalletListeners(activeWallet);
		}

		activeWallet = walletProvider.GetActiveSoftCurrencyWallet();
		AddWalletListeners(activeWallet);
	}

	private void HandleEntityBuilt(WorkstationId workstationId)
	{
		EvaluateBadgeState();
	}

	protected override void InternalHandlePurchase()
	{
	}

	protected override void InternalHandleShowBadge()
	{
	}

	protected override void InternalHandleShowPopup()
	{
	}

	private void AddWalletListeners(ISoftCurrencyWalletModel wallet)
	{
		wallet.OnSpend += OnSpend;
		wallet.OnSpendSilent += OnSpend;
	}

	private void RemoveWalletListeners(ISoftCurrencyWalletModel wallet)
	{
		wallet.OnSpend -= OnSpend;
		wallet.OnSpendSilent -= OnSpend;
	}

	private void OnSpend(Number delta, Vector3? sourcePosition)
	{
		spendCooldownEndTime = timeProvider.Time + settings.MaxTimeWithoutSpend;
	}

	private IEnumerator TimerRoutine()
	{
		while (true)
		{
			// Polling is what opens the time-based conditions, since no event fires when a
			// cooldown runs out.
			EvaluateBadgeState();
			yield return Yielder.WaitOneSecond;
		}
	}

	public override bool ContainsId(string id)
	{
		return id == ITEM_ID;
	}

	public override void Dispose()
	{
		timerRoutine.Stop();
		walletProvider.OnActiveSoftCurrencyWalletChange -= OnActiveSoftCurrencyWalletChange;
		managementCenterWrapper.OnManagementCenterChange -= HandleManagementCenterChange;
		tutorialStepState.OnStepCompleted -= HandleStepComplete;
		if (managementCenter != null)
		{
			managementCenter.OnEntityBuilt -= HandleEntityBuilt;
		}
		RemoveWalletListeners(walletProvider.GetActiveSoftCurrencyWallet());
		base.Dispose();
	}
}
