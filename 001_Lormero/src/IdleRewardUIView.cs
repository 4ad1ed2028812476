/*
 * Offline-reward popup. Setup shows the idle time, the base reward, the reward scaled by the ad
 * and hard-currency multipliers, the hard-currency price, and a bar driven by idle seconds against
 * the maximum. CanClose is false from the end of Setup until one of the three buttons or Dispose
 * sets it back to true. The ad button is put into its free or available state during setup, and
 * the offer and bundle views are exposed for callers to fill.
 */
using System;
using TMPro;
using UnityEngine;

public class IdleRewardUIView : OverlayedCloseableUI, IDisposable
{
	[SerializeField] private TextMeshProUGUI idleTimeText;
	[SerializeField] private TextMeshProUGUI rewardText;

	[SerializeField] private ButtonBehaviourUI closeButton;

	[SerializeField] private AdButtonUI adButton;
	[SerializeField] private TextMeshProUGUI adRewardText;

	[SerializeField] private ButtonBehaviourUI hcButton;
	[SerializeField] private TextMeshProUGUI hcButtonText;
	
	[SerializeField] private TextMeshProUGUI hcRewardText;
	[Space]
	[SerializeField] private ContinuousFillBarUI fillBarUI;
	[SerializeField] private TextMeshProUGUI maxOfflineTimeText;
	[Space]
	
	[SerializeField] private DefaultPopupOfferView offerView;
	[SerializeField] private BundleIAPUIView bundleOfferView;
	
	public DefaultPopupOfferView OfferView => offerView;
	public BundleIAPUIView BundleOfferView => bundleOfferView;
	
	public event Action OnAdButtonClick;
	
	public event Action OnHcButtonClick;
	
	public event Action OnCloseButtonClick;
	
	private readonly LocalizedText awayText = 
		new LocalizedText("Main/idle_reward_away_description");
	
	private readonly LocalizedText getText = 
		new LocalizedText("Generic/generic_get_reward");
	
	private readonly LocalizedText offlineText = 
		new LocalizedText("Main/generic_max_time");
	
	private readonly LocalizedText hcPriceText = 
		new LocalizedText("Main/currency_hard_icon");
	
	/// <summary>
	/// Overlay taps are not a way to close this popup.
	/// </summary>
	protected override bool EnableOverlayClose => false;

	protected override void Awake()
	{
		base.Awake();
		adButton.Button.OnDelayedClick.AddListener(HandleAdButtonClick);
		hcButton.OnDelayedClick.AddListener(HandleHcButtonClick);
		closeButton.OnDelayedClick.AddListener(HandleCloseButtonClick);
	}

	private void HandleAdButtonClick()
	{
		// Set before the event is raised, so a handler that closes the popup runs with CanClose
		// already true.
		CanClose = true;
		OnAdButtonClick.Invoke();
		Debug.Log("dbg---HandleAdButtonClick----");
	}
	
	private void HandleHcButtonClick()
	{
		CanClose = true;
		OnHcButtonClick.Invoke();
	}
	
	private void HandleCloseButtonClick()
	{
		CanClose = true;
		OnCloseButtonClick.Invoke();
		Debug.Log("dbg---HandleCloseButtonClick-离线奖励---");
    }

	public void Setup(CurrencyInfo reward, TimeSpan span, float adMultiplier, int hcPrice, float hcMultiplier, float maxOfflineTime, bool freeReward)
	{
		rewardText.text = reward.ToEmojiString();
		// A minus sign in the formatted reward is logged as an exception with the raw decimal and
		// power parts, the idle span and the current UTC time; the view is still filled in.
		if (rewardText.text.Contains("-"))
		{
			Debug.LogException(new InvalidOperationException($"Negative IdleReward View. " +
			                                                 $"RewardDecimal: {reward.Value.DecimalValue}" +
			                                                 $"RewardPowerValue: {reward.Value.PowerValue}" +
			                                                 $"IdleTime: {span} " +
			                                                 $"UtcNow: {DateTime.UtcNow} "));
		}

		idleTimeText.text = awayText.Format(Lormero.Formatters.TimeFormatter.Format(span,TimeFormatterUnit.All)) ;
		// Multipliers scale only the value and keep the currency type and source wallet. For
		// example, a reward of 100 with adMultiplier 2 shows 200 on the ad row.
		adRewardText.text = new CurrencyInfo(reward.Value * adMultiplier, reward.Type, reward.SourceWalletId).ToEmojiString();
		hcRewardText.text = new CurrencyInfo(reward.Value * hcMultiplier, reward.Type, reward.SourceWalletId).ToEmojiString();
		hcButtonText.text = hcPriceText.Format(hcPrice);
		maxOfflineTimeText.text = offlineText.Format(Lormero.Formatters.TimeFormatter.Format(maxOfflineTime,TimeFormatterUnit.All));
		// The idle span is converted to seconds before being passed to the bar together with
		// maxOfflineTime.
		fillBarUI.UpdateSlider((float)span.TotalSeconds, maxOfflineTime);
		SetupAdButton(freeReward);
		// Cleared last, after every label and button is set.
		CanClose = false;
	}

	public void SetHcButtonActive(bool active)
	{
		hcRewardText.SetActive(active);
		hcButton.SetActive(active);
	}

	public void Dispose()
	{
		CanClose = true;
		Destroy(gameObject);
	}

	private void SetupAdButton(bool isFreeReward)
	{
		adButton.Setup();
		// In this popup the free label is always the Generic/generic_get_reward text.
		adButton.OverrideFreeText = getText;
		if (isFreeReward)
		{
			adButton.SetFreeState();
		}
		else
		{
			adButton.SetAvailableState();
		}
		// AutoUpdate runs only in the available state; a free reward keeps the state set here.
		adButton.AutoUpdate = !isFreeReward;
	}
}
