/*
 * Shows a reward notice with a title, body, reward amount and currency icon, and reports CanClose
 * as false. Its button runs the stored callback and then destroys the object directly rather than
 * going through Close.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RewardedInfoModal : OverlayedCloseableUI
{
	[SerializeField]
	private TextMeshProUGUI title;

	[SerializeField]
	private TextMeshProUGUI body;

	[SerializeField]
	private TextMeshProUGUI reward;

	[SerializeField]
	private Image currencyIcon;

	[SerializeField]
	private Button button;

	private Action clickCallback;

	public override bool CanClose => false;

	protected override void Awake()
	{
		base.Awake();
		button.onClick.AddListener(OnClick);
	}

	public void Setup(string title, string text, string hardCurrencyReward, Action clickCallback, Sprite currencySprite)
	{
		this.title.text = title;
		body.text = text;
		reward.text = hardCurrencyReward;
		this.clickCallback = clickCallback;
		currencyIcon.sprite = currencySprite;
		Open();
	}

	private void OnClick()
	{
		clickCallback?.Invoke();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
