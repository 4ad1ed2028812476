/*
 * Fills the calendar reward's boost text, boost icon and background color, then runs the shared
 * EarnedItemView display; the direct cast accepts only EarnedItemCalendar items.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CalendarEarnedItemView : EarnedItemView
{
	[SerializeField] private TextMeshProUGUI boostDescription = null;
	[SerializeField] private Image boostIcon = null;

	public override void Show(IEarnableItem earnable)
	{
		var calendarItem = (EarnedItemCalendar)earnable;
		boostDescription.text = calendarItem.BoostDescription;
		boostIcon.sprite = calendarItem.BoostSprite;

		SetBackgroundColor(calendarItem.BackgroundColor);

		base.Show(earnable);
	}
}
