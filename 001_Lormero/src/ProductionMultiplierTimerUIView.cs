/*
 * A timer label shown and hidden by toggling its own GameObject; callers supply the text, and
 * Dispose destroys the object.
 */
using System;
using UnityEngine;

public class ProductionMultiplierTimerUIView : MonoBehaviour, ICoroutineRunner, IDisposable
{
	[SerializeField] private TMPro.TextMeshProUGUI timerText;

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
