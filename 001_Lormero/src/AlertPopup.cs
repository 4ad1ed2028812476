/*
 * Shows a titled message with one confirm button that runs a caller callback and then closes.
 * Setup fills the texts and replaces any earlier confirm callback. It can also switch off the
 * shared closeable manager's back-button handling before opening the popup. OnClosed switches that
 * handling back on and, unless DestroyOnClose was cleared, destroys the popup object.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AlertPopup : OverlayedCloseableUI
{
	[SerializeField]
	protected TextMeshProUGUI title;

	[SerializeField]
	protected TextMeshProUGUI body;

	[SerializeField]
	protected Button confirmButton;

	/// <summary>
	/// Kept from Setup so that OnClosed restores back-button handling only when Setup switched it
	/// off.
	/// </summary>
	private bool disableBackButton;
	public TextMeshProUGUI Title => title;

	public TextMeshProUGUI Body => body;

	public bool DestroyOnClose { get; set; } = true;


	public event Action OnConfirm;

	protected override void Awake()
	{
		base.Awake();
		confirmButton.onClick.AddListener(Confirm);
	}

	public void Setup(string title, string body, Action onConfirm, string confirmText, bool disableBackButton = true)
	{
		this.disableBackButton = disableBackButton;
		this.title.text = title;
		this.body.text = body;
		// Clearing the event first drops callbacks from an earlier Setup, so a reused popup fires
		// only the newest callback.
		OnConfirm = null;
		OnConfirm += onConfirm;
		confirmButton.GetComponentInChildren<TextMeshProUGUI>().text = confirmText;
		if (disableBackButton)
		{
			GameSession.Current.UIManager.Closeables.HandleBackButton = false;
		}
		Open();
	}

	private void Confirm()
	{
		this.OnConfirm?.Invoke();
		Close();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		if (disableBackButton)
		{
			GameSession.Current.UIManager.Closeables.HandleBackButton = true;
		}
		if (DestroyOnClose)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
