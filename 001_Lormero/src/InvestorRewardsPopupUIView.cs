/*
 * Investor rewards variant of the cyclic offer popup. The secondary-button hook raises
 * OnHardCurrencyOfferAccepted, and a currency button starts hidden in Awake, appearing only after
 * EnableHardCurrencyPrice gives it a price. On close, after the base close logic, an interstitial
 * ad is requested when ApplicationSession.IsShowAdRewards is false. The base class sets that flag
 * in SetAsFreeReward and clears it in SetAsUnavailable.
 */
using System;
using UnityEngine;

public class InvestorRewardsPopupUIView : AdPlacementCyclicOfferPopupUIView
{
	[SerializeField] private Sprite icon;
	[SerializeField] private CurrencyButtonUI currencyButton;
	[SerializeField] private DefaultPopupOfferView offerView;
	[SerializeField] private BundleIAPUIView bundleOfferView;

	private readonly LocalizedText investorRewards = new LocalizedText("Main/investor_reward_ad_title");
	private readonly LocalizedText prizeDescription = new LocalizedText("Main/investor_reward_ad_description");

	public event Action OnHardCurrencyOfferAccepted;

	public DefaultPopupOfferView OfferView => offerView;

	public BundleIAPUIView BundleOfferView => bundleOfferView;

	public Sprite Icon => icon;

	protected override void Awake()
	{
		base.Awake();
		currencyButton.SetActive(false);
		SetTitle(investorRewards);
		SetDescription(prizeDescription);
	}

	public void SetupPrize(InvestorRewardsPrize prize)
	{
		// Reward text is the currency emoji followed by its formatted amount.
		SetRewardText(prize.Currency.Emoji + prize.Currency.ToFormattedString());
	}

	public void EnableHardCurrencyPrice(CurrencyInfo hardCurrencyPrice)
	{
		currencyButton.Setup(hardCurrencyPrice.EmojiName, true);
		currencyButton.SetPrice(hardCurrencyPrice);
		currencyButton.Interactable = true;
		currencyButton.SetActive(true);
	}

	public void DisableHardCurrencyPrice()
	{
		currencyButton.SetActive(false);
	}

	protected override void OnSecondaryButtonClick()
	{
		OnHardCurrencyOfferAccepted?.Invoke();
	}
	
	protected override void OnClosed()
	{
		base.OnClosed();
		if (!ApplicationSession.IsShowAdRewards)
		{
			ApplicationSession.ShowIntersAd(null);
		}
		Debug.Log("dbg-------InvestorRewardsPopupUIView-------OnClosed()--------");
	}
}
