/*
 * Available state of a city entry. It shows the unlocked/total attraction count and an idle reward
 * with its duration. It raises a parameterless click from its button, which the parent element
 * turns into an event with the map id.
 */
using System;
using TMPro;
using UnityEngine;

public class CitySelectionElementUIStateAvailable : CitySelectionElementUIState
{
	[SerializeField] private TextMeshProUGUI idleRewardText;
	[SerializeField] private TextMeshProUGUI idleTimeText;
	[SerializeField] private TextMeshProUGUI attractionCount;

	[SerializeField] private ButtonBehaviourUI button;

	public override bool Interactable
	{
		get => button.Interactable;
		set => button.Interactable = value;
	}

	private void Awake()
	{
		button.OnDelayedClick.AddListener(RaiseAvailableMapClick);
	}

	public void Setup(int unlockedAttractions, int totalAttractions)
	{
		attractionCount.text = $"<sprite name=Stadium> {unlockedAttractions}/{totalAttractions}";
	}

	public void SetIdleReward(CurrencyInfo reward, TimeSpan time)
	{
		// Only the minutes and hours units are requested from the formatter, and the reward value
		// is formatted with the "0.00" pattern after the currency's timer emoji.
		string idleTimeString = Lormero.Formatters.TimeFormatter.Format(time, TimeFormatterUnit.Minutes | TimeFormatterUnit.Hours);

		idleRewardText.text = reward.TimerEmoji + reward.Value.ToNiceString(true, "0.00");
		idleTimeText.text   = "<sprite name=Clock> " + idleTimeString;
	}

	private void RaiseAvailableMapClick() => OnAvailableMapClick.Invoke();

	public event Action OnAvailableMapClick;
}
