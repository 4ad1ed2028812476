/*
 * Locked state of a city entry: it shows the unlock cost on a currency button with its setup flag
 * false, a localized line with the required attraction count, and a separate button that raises
 * the preview event.
 */
using System;
using TMPro;
using UnityEngine;

public class CitySelectionElementUIStateLocked : CitySelectionElementUIState
{
	[SerializeField] private CurrencyButtonUI    currencyButton;
	[SerializeField] private TextMeshProUGUI     requiredAttractionsText;
	[SerializeField] private ButtonBehaviourUI   previewButton;

	/// <summary>
	/// Always false and ignores writes, so the parent's Interactable setter never changes a button
	/// here; only PreviewInteractable does.
	/// </summary>
	public override bool Interactable { get => false; set { } }

	public bool PreviewInteractable
	{
		get => previewButton.Interactable;
		set => previewButton.Interactable = value;
	}

	private void Awake() =>
		previewButton.OnDelayedClick.AddListener(RaiseOnMapPreviewClick);

	public void Setup(CurrencyInfo cost, int requiredAttractions)
	{
		currencyButton.SetPrice(cost);
		currencyButton.Setup(cost.EmojiName, false);
		requiredAttractionsText.text = requiredAttractionsString.Format(requiredAttractions);
	}

	private void RaiseOnMapPreviewClick() => OnMapPreviewClick.Invoke();

	private static readonly StaticLocalizedText requiredAttractionsString = new("Main/city_stadium_requirements");

	public event Action OnMapPreviewClick;
}
