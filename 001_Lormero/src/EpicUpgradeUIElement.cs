/*
 * One row in the epic upgrade list: Setup copies a view model's icon, texts and level progress
 * into the widgets and keeps the model, so a delayed button click raises OnClick with its id.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EpicUpgradeUIElement : MonoBehaviour, IInteractable
{
	[SerializeField] private Image icon;
	[SerializeField] private Image completeIcon;
	[SerializeField] private CurrencyButtonUI button;
	[SerializeField] private TextMeshProUGUI titleText;
	[SerializeField] private TextMeshProUGUI descriptionText;
	[SerializeField] private TextContinuousFillBarUI fillBarUI;

	public event Action<int> OnClick;

	public EpicUpgradeViewModel Upgrade { get; private set; }
	public CurrencyButtonUI Button => button;

	public bool Interactable
	{
		get => button.Interactable;
		set => button.Interactable = value;
	}

	private void Awake()
	{
		button.OnDelayedClick.AddListener(RaiseOnClick);
	}

	public void Setup(EpicUpgradeViewModel upgrade)
	{
		Upgrade = upgrade;

		icon.sprite = upgrade.Icon;
		titleText.text = upgrade.Title;
		descriptionText.text = upgrade.Description;

		// At max level the buy button is hidden and the complete icon shown; otherwise the
		// reverse, and only then is the next cost read and priced.
		bool isMaxLevel = upgrade.IsMaxLevel;

		button.SetActive(!isMaxLevel);
		completeIcon.SetActive(isMaxLevel);

		fillBarUI.UpdateSlider(upgrade.Level, upgrade.MaxLevel);

		if(!isMaxLevel)
		{
			var cost = upgrade.NextUpgradeCost;
			button.SetPrice(cost);
			button.Setup(cost.EmojiName, true);
		}
	}

	private void RaiseOnClick()
	{
		OnClick(Upgrade.Id);
	}
}
