/*
 * Puts the calendar schedule panel's widgets behind setters: bonus reward visibility and text, a
 * progress bar, the next-schedule entry and the scroll position. EventViews is held here for
 * callers to fill; this class never adds to it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CalendarScheduleUIView : MonoBehaviour, ICoroutineRunner
{
	[SerializeField] private GameObject bonusRewardContainer;
	[SerializeField] private TextMeshProUGUI bonusRewardText;
	[SerializeField] private TextContinuousFillBarUI fillbar;
	[SerializeField] private NextScheduleUIView nextSchedule;

	[SerializeField] private Transform eventsContainer;
	[SerializeField] private ScrollRect scrollRect;

	public readonly List<CalendarEventUIView> EventViews = new List<CalendarEventUIView>();
	public Transform EventsContainer => eventsContainer;

	public void SetBonusRewardActive(bool active)
	{
		bonusRewardContainer.SetActive(active);
	}

	public void SetBonusRewardText(string text)
	{
		bonusRewardText.text = text;
	}

	public void SetProgress(int current, int max)
	{
		fillbar.UpdateSlider(current, max);
	}

	public void SetNextScheduleActive(bool active)
	{
		nextSchedule.SetActive(active);
	}

	public void SetNextScheduleTimerText(string text)
	{
		nextSchedule.SetTimerText(text);
	}

	/// <summary>
	/// Moving the entry last among its parent's children puts it after siblings added earlier, so
	/// call this after adding new children.
	/// </summary>
	public void SetNextScheduleEntryAsLastSibling()
	{
		nextSchedule.transform.SetAsLastSibling();
	}

	public void ResetScroll()
	{
		// A vertical normalized position of 1 is the top of a ScrollRect's content.
		scrollRect.verticalNormalizedPosition = 1f;
	}
}
