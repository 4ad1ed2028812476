/*
 * Current state of a city entry: it shows only the unlocked/total attraction count and always
 * reports itself interactable, ignoring writes.
 */
using TMPro;
using UnityEngine;

public class CitySelectionElementUIStateCurrent : CitySelectionElementUIState
{
	[SerializeField] private TextMeshProUGUI attractionCount;

	public override bool Interactable { get => true; set { } }

	public void Setup(int unlockedAttractions, int totalAttractions)
	{
		attractionCount.text = $"<sprite name=Stadium> {unlockedAttractions}/{totalAttractions}";
	}
}
