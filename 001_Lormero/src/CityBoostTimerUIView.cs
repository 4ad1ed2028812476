/*
 * A timer label shown and hidden by toggling its own GameObject; callers supply the text, and
 * Dispose destroys the object.
 */
using System;
using TMPro;
using UnityEngine;

public class CityBoostTimerUIView : MonoBehaviour, ICoroutineRunner, IDisposable
{
	[SerializeField] private TextMeshProUGUI timerText;

	public void ShowTimer()
	{
		gameObject.SetActive(true);
	}

	public void HideTimer()
	{
		gameObject.SetActive(false);
	}

	public void SetTimerText(string text)
	{
		timerText.text = text;
	}

	public void Dispose()
	{
		Destroy(gameObject);
	}
}
