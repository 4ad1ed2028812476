/*
 * Unlocked state of a city entry: the currency button shows the cost and raises the unlocked-map
 * click, and a separate preview button raises the preview click. Interactable maps to the currency
 * button only.
 */
using System;
using UnityEngine;

public class CitySelectionElementUIStateUnlocked : CitySelectionElementUIState
{
	[SerializeField] private CurrencyButtonUI       currencyButton;
	[SerializeField] private ButtonBehaviourUI      previewButton;

	public override bool Interactable
	{
		get => currencyButton.Interactable;
		set => currencyButton.Interactable = value;
	}

	public bool PreviewInteractable
	{
		get => previewButton.Interactable;
		set => previewButton.Interactable = value;
	}

	private void Awake()
	{
		currencyButton.OnDelayedClick.AddListener(RaiseUnlockedMapClick);
		previewButton.OnDelayedClick.AddListener(RaiseOnMapPreviewClick);
	}

	/// <summary>
	/// canSpend is passed to the currency button each time this state is entered, while the
	/// parent's SetCurrencyInteractable changes that same button's interactable flag separately.
	/// </summary>
	public void Setup(CurrencyInfo cost, bool canSpend)
	{
		currencyButton.SetPrice(cost);
		currencyButton.Setup(cost.EmojiName, canSpend);
	}

	private void RaiseUnlockedMapClick()  => OnUnlockedMapClick.Invoke();
	private void RaiseOnMapPreviewClick() => OnMapPreviewClick.Invoke();

	public event Action OnUnlockedMapClick;
	public event Action OnMapPreviewClick;
}
