using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On-screen countdown of the running calendar boost; clicking it opens the calendar.
/// </summary>
public class CalendarTimerUIView : MonoBehaviour, ICoroutineRunner
{
	[SerializeField] private TextMeshProUGUI timerText;
	[SerializeField] private Button button;

	public event Action OnClick;

	private void Awake()
	{
		button.onClick.AddListener(RaiseOnClick);
	}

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

	private void RaiseOnClick()
	{
		OnClick?.Invoke();
	}
}
