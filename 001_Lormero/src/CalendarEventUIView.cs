/*
 * Displays one calendar event: its title, description, boost text, icons, colors and an optional
 * timer. The host button is shown, enabled or swapped for the ongoing label according to the
 * event's state, and its click is raised through OnClick. Each setter writes a single widget and
 * nothing else.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One event entry of the calendar schedule; the host button raises OnClick.
/// </summary>
public class CalendarEventUIView : MonoBehaviour, ICoroutineRunner
{
	[SerializeField] private TextMeshProUGUI titleText;
	[SerializeField] private TextMeshProUGUI descriptionText;
	[SerializeField] private TextMeshProUGUI boostDescriptionText;
	[SerializeField] private Image icon;
	[SerializeField] private Image iconBackground;
	[SerializeField] private Image bonusIcon;
	[SerializeField] private Image boostBackground;
	[SerializeField] private GameObject timerContainer;
	[SerializeField] private TextMeshProUGUI timerText;
	[SerializeField] private Button interactButton;
	[SerializeField] private GameObject ongoingLabel;

	public event Action OnClick;

	private void Awake()
	{
		interactButton.onClick.AddListener(RaiseOnClick);
	}

	public void SetTitle(string text)
	{
		titleText.text = text;
	}

	public void SetDescription(string text)
	{
		descriptionText.text = text;
	}

	public void SetBoostDescription(string text)
	{
		boostDescriptionText.text = text;
	}

	public void SetIcon(Sprite sprite)
	{
		icon.sprite = sprite;
	}

	public void SetBonusIcon(Sprite sprite)
	{
		bonusIcon.sprite = sprite;
	}

	public void SetIconBackgroundColor(Color color)
	{
		iconBackground.color = color;
	}

	public void SetBoostBackgroundColor(Color color)
	{
		boostBackground.color = color;
	}

	/// <summary>
	/// This toggles the whole timer block; its text is set separately through SetTimerText.
	/// </summary>
	public void SetTimerActive(bool active)
	{
		timerContainer.SetActive(active);
	}

	public void SetTimerText(string text)
	{
		timerText.text = text;
	}

	/// <summary>
	/// The host button can be pressed only while the event is available; a running event shows
	/// the ongoing label instead.
	/// </summary>
	public void SetInteractButton(CalendarEventState state)
	{
		// InProgress hides the button and shows the label. Available shows a clickable button. Any
		// other state shows the button but disabled.
		interactButton.SetActive(state != CalendarEventState.InProgress);
		interactButton.interactable = state == CalendarEventState.Available;
		ongoingLabel.SetActive(state == CalendarEventState.InProgress);
	}

	private void RaiseOnClick()
	{
		OnClick?.Invoke();
	}
}
