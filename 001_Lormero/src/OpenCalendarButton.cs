/*
 * Bottom-bar calendar button with a countdown. SetTimerText shows the timer only for times
 * strictly between 0 and 121 seconds and turns on blinking under 16 seconds, which Update then
 * plays on a one-second cycle.
 */
using System;
using Lormero.Formatters;
using TMPro;
using UnityEngine;

public class OpenCalendarButton : LockableBottomBarButton, ICoroutineRunner
{
	[SerializeField] private OpenCalendarButtonTriggerNotification triggerNotification;
	[SerializeField] private GameObject timerContainer;
	[SerializeField] private TextMeshProUGUI timerText;

	private float timer;
	private bool blink;

	public event Action OnEnabled;

	public OpenCalendarButtonTriggerNotification TriggerNotification => triggerNotification;

	public void SetTimerActive(bool active)
	{
		timerContainer.SetActive(active);
	}

	private void OnEnable()
	{
		OnEnabled?.Invoke();
	}

	public void SetTimerText(TimeSpan time)
	{
		timerText.text = TimeFormatter.Format(time, TimeFormatterUnit.All);

		if(time < TimeSpan.FromSeconds(121) && time > TimeSpan.Zero)
		{
			timerContainer.SetActive(true);
			if(time < TimeSpan.FromSeconds(16))
			{
				blink = true;
			}
		}
		else
		{
			timerContainer.SetActive(false);
			// Leaving the range re-enables the text so a blink cycle cannot leave it hidden.
			timerText.enabled = true;
			blink = false;
		}
	}

	private void Update()
	{
		if(!blink)
		{
			return;
		}

		timer += Time.deltaTime;

		// Each cycle hides the text from reset to 0.3 s, shows it until 1 s, then hides it and
		// restarts.
		if(timer >= 0.3f)
		{
			timerText.enabled = true;
		}

		if(timer >= 1)
		{
			timerText.enabled = false;
			timer = 0;
		}
	}
}
