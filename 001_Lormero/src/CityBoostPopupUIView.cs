/*
 * City boost variant of the cyclic offer popup: Awake sets the localized title, and Setup fills
 * the description with the duration formatted in seconds and the reward text with the speed and
 * fans multipliers.
 */
using UnityEngine;

public class CityBoostPopupUIView : AdPlacementCyclicOfferPopupUIView
{
	private readonly LocalizedText expressRounds = new LocalizedText("Main/city_boost_ad_title");
	private readonly LocalizedText prizeDescription = new LocalizedText("Main/city_boost_ad_description");
	private readonly LocalizedText rewardString = new LocalizedText("Main/city_boost_ad_bonus_description");

	protected override void Awake()
	{
		base.Awake();
		SetTitle(expressRounds);
	}

	public void Setup(float duration, float speedMultiplier, float fansMultiplier)
	{
		SetDescription(prizeDescription.Format(Lormero.Formatters.TimeFormatter.FormatSingleUnit(duration,TimeFormatterUnit.Seconds)));
		SetRewardText(rewardString.Format(speedMultiplier, fansMultiplier));
	}
}
