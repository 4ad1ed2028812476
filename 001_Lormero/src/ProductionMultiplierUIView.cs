/*
 * Production multiplier popup built on the cyclic offer popup. Awake marks the accept button to
 * ignore siblings, fetches the CurrencyButtonUI from the secondary button and hides it, all before
 * base.Awake wires the listeners. Setup fills the description and reward from ready-made percent
 * and time strings, UpdateFillbar refreshes the bar and time labels, and SetupCurrencyButton shows
 * the currency button with a price. Secondary clicks raise OnCurrencyButtonClick, and every close
 * hides the currency button again, so it must be set up anew for each showing.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProductionMultiplierUIView : AdPlacementCyclicOfferPopupUIView,
	ICoroutineRunner
{
	[SerializeField] private TextMeshProUGUI currentBoostTimeText;
	[SerializeField] private TextMeshProUGUI maxBoostTimeText;
	[SerializeField] private ContinuousFillBarUI fillBarUI;
	[SerializeField] private DefaultPopupOfferView offerView;
	[SerializeField] private BundleIAPUIView bundleOfferView;

	private CurrencyButtonUI currencyButton;

	private readonly LocalizedText descriptionString =
		new LocalizedText("Main/profit_increase_ad_description");

	private readonly LocalizedText rewardString =
		new LocalizedText("Main/stadium_ui_hard_earnings_upgrade_description");

	private readonly LocalizedText maxBoostTimeString =
		new LocalizedText("Main/generic_max_time");

	public event Action OnCurrencyButtonClick;
	public DefaultPopupOfferView OfferView => offerView;
	public BundleIAPUIView BundleOfferView => bundleOfferView;

	/// <summary>
	/// Unlike the base popup, overlay taps may close this one.
	/// </summary>
	protected override bool EnableOverlayClose => true;

	protected override void Awake()
	{
		// Set before base.Awake, which calls acceptButton.Setup, so the flag is already in place
		// during that setup.
		acceptButton.IgnoreSibling = true;
		// The secondary button must carry a CurrencyButtonUI component.
		currencyButton = secondaryButton.GetComponent<CurrencyButtonUI>();
		currencyButton.SetActive(false);
		base.Awake();
	}

	public void Setup(string multiplierPercent, string timeReward)
	{
		SetDescription(descriptionString.Format(multiplierPercent, timeReward));
		SetRewardText(rewardString.Format(multiplierPercent));
	}

	public void SetupCurrencyButton(AbsoluteCurrency cost)
	{
		currencyButton.Setup(CurrencyInfo.GetEmojiName(cost.MapId, cost.Type), true);
		currencyButton.SetPrice(CurrencyInfo.FromAbsoluteCurrency(cost));
		currencyButton.Interactable = true;
		currencyButton.SetActive(true);
	}

	public void UpdateFillbar(float boostRatio, string currentBoostTime, string maxBoostTime)
	{
		fillBarUI.UpdateSlider(boostRatio);
		currentBoostTimeText.text = currentBoostTime;
		maxBoostTimeText.text = maxBoostTimeString.Format(maxBoostTime);
	}

	protected override void OnSecondaryButtonClick()
	{
		OnCurrencyButtonClick?.Invoke();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		currencyButton.SetActive(false);
	}
}
