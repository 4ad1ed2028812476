/*
 * ButtonBehaviourUI is a Button that holds back its public OnDelayedClick until the click feedback
 * finishes, and can fade its CanvasGroups when disabled. CurrencyButtonUI builds a price button on
 * top of it. Its interactable state picks the sprite shown before the price and a color scheme
 * chosen by the price's currency type, and every change rewrites the price text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Lormero;

[ExecuteAlways]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CanvasGroup))]
public class ButtonBehaviourUI : Button, IInteractable
{
	private const float DISABLED_ALPHA = 0.66f;
	[SerializeField] private ButtonFeedbackOptions feedbackOptions = ButtonFeedbackOptions.Sound;

	private CanvasGroup[] _canvasGroups;
	/// <summary>
	/// Cached on first use, including inactive children; groups added later are not faded.
	/// </summary>
	private CanvasGroup[] CanvasGroups => _canvasGroups ?? (_canvasGroups = GetComponentsInChildren<CanvasGroup>(true));

	public bool SetAlpha { get; set; }

	public virtual bool Interactable
	{
		get { return interactable; }
		set
		{
			interactable = value;
			if (!SetAlpha)
				return;

			foreach (var canvasGroup in CanvasGroups)
				canvasGroup.alpha = Interactable ? 1f : DISABLED_ALPHA;
		}
	}

	public ButtonFeedbackOptions FeedbackOptions
	{
		get { return feedbackOptions; }
		set { feedbackOptions = value; }
	}

	public Button.ButtonClickedEvent OnDelayedClick;

	protected override void Awake()
	{
		base.Awake();
		onClick.AddListener(DelayedClick);
	}

	private void DelayedClick()
	{
		// Coroutines cannot start on an inactive object, so an inactive button raises
		// OnDelayedClick at once, without feedback.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(DelayedClickRoutine());
		}
		else
		{
			OnDelayedClick?.Invoke();
		}
	}

	private System.Collections.IEnumerator DelayedClickRoutine()
	{
		yield return ButtonClickFeedback.Instance.PlayButtonClick(this, feedbackOptions);
		OnDelayedClick?.Invoke();
	}
}

public class CurrencyButtonUI : ButtonBehaviourUI
{
	private const string LOCKED_SOFT_CURRENCY = "SoftLocked";
	private const string LOCKED_HARD_CURRENCY = "HardLocked";
	/// <summary>
	/// An inline TextMeshPro sprite named by the emoji, then a space and the formatted price.
	/// </summary>
	private static readonly string priceString = "<sprite name={0}> {1}";

	[SerializeField] private Image background;
	[SerializeField] private Image outline;
	[SerializeField] private TextMeshProUGUI[] texts;
	[SerializeField] private TextMeshProUGUI priceText;

	private string defaultEmoji;
	private string currentEmoji;
	private CurrencyInfo currentPrice;

	/// <summary>
	/// Replaces the base setter, so SetAlpha has no effect here; the look comes from the colors and
	/// the emoji instead.
	/// </summary>
	public override bool Interactable
	{
		get { return interactable; }
		set
		{
			interactable = value;

			if (interactable)
				SetAsInteractable();
			else
				SetAsNotInteractable();
		}
	}

	public void Setup(string defaultEmojiName, bool interactable = true)
	{
		defaultEmoji = defaultEmojiName;
		// Going through the property applies the colors and text at once, reading whatever
		// currentPrice holds at that moment.
		Interactable = interactable;
	}

	public void SetPrice(CurrencyInfo price)
	{
		currentPrice = price;
		// Uses the emoji chosen by the last Interactable change; the colors are not updated here.
		UpdateText(currentEmoji, price.Value);
	}

	private void SetAsNotInteractable()
	{
		// Only Soft and Hard have locked emojis; any other type keeps the current emoji but still
		// turns gray.
		switch (currentPrice.Type)
		{
			case CurrencyType.Soft:
				currentEmoji = LOCKED_SOFT_CURRENCY;
				break;
			case CurrencyType.Hard:
				currentEmoji = LOCKED_HARD_CURRENCY;
				break;
		} 
       
		SetButtonColor(ButtonColors.Gray);
		UpdateText(currentEmoji, currentPrice.Value);
	}

	private void SetAsInteractable()
	{
		currentEmoji = defaultEmoji;

		switch (currentPrice.Type)
		{
			case CurrencyType.Soft:
				SetButtonColor(ButtonColors.Green);
				break;
			case CurrencyType.Hard:
				SetButtonColor(ButtonColors.Yellow);
				break;
		}

		UpdateText(currentEmoji, currentPrice.Value);
	}

	private void SetButtonColor(ButtonColors buttonColor)
	{
		var buttonColors = ResourcesDatabase<ButtonColorDatabase>.Instance.GetButtonColor(buttonColor);
		
		background.color = buttonColors.BackgroundColor;
		outline.color = buttonColors.OutlineColor;
		foreach (var text in texts)
		{
			text.color = buttonColors.FontColor;
		}
	}

	private void UpdateText(string emoji, Number price)
	{
		priceText.text = string.Format(priceString, emoji, price.ToNiceString());
	}
}
