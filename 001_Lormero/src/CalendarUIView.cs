/*
 * NextScheduleUIView writes a countdown string into one text field; CalendarUIView is a closeable
 * overlay that only exposes its schedule panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NextScheduleUIView : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI text;

	public void SetTimerText(string text)
	{
		this.text.text = text;
	}
}

public class CalendarUIView : OverlayedCloseableUI
{
	[SerializeField] private CalendarScheduleUIView scheduleView;

	public CalendarScheduleUIView ScheduleView => scheduleView;
}
