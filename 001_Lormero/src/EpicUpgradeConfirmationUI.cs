/*
 * Confirmation popup for an epic upgrade showing title, description, icon and a priced currency
 * button. Setup fills these from a cost; a delayed button click raises OnConfirm, which needs a
 * subscriber, and Interactable passes straight through to the button.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EpicUpgradeConfirmationUI : OverlayedCloseableUI, IInteractable
{
	[SerializeField] private CurrencyButtonUI button;
	[SerializeField] private TextMeshProUGUI descriptionText;
	[SerializeField] private TextMeshProUGUI titleText;
	[SerializeField] private Image icon;

	public event Action OnConfirm;

	public bool Interactable
	{
		get => button.Interactable;
		set => button.Interactable = value;
	}

	public CurrencyButtonUI Button => button;

	protected override void Awake()
	{
		base.Awake();
		button.OnDelayedClick.AddListener(RaiseOnConfirm);
	}

	public void Setup(string title, string description, Sprite icon, CurrencyInfo cost)
	{
		titleText.text = title;
		descriptionText.text = description;
		this.icon.sprite = icon;
		button.SetPrice(cost);
		button.Setup(cost.EmojiName, true);
	}

	private void RaiseOnConfirm()
	{
		OnConfirm();
	}
}
