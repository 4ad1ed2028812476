using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bubble over the calendar button showing the workstation and boost of the event that can be
/// hosted now; clicking it hosts that event.
/// </summary>
public class OpenCalendarButtonTriggerNotification : MonoBehaviour
{
	[SerializeField] private Button button;
	[SerializeField] private Image workstationIcon;
	[SerializeField] private Image boostIcon;

	public event Action OnClick;

	private void Awake()
	{
		button.onClick.AddListener(RaiseOnClick);
	}

	public void SetWorkstationIcon(Sprite sprite)
	{
		workstationIcon.sprite = sprite;
	}

	public void SetBoostIcon(Sprite sprite)
	{
		boostIcon.sprite = sprite;
	}

	private void RaiseOnClick()
	{
		OnClick?.Invoke();
	}
}
