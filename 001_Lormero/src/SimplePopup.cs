/*
 * Shows a title and a body. On close it runs the optional onClose callback before the base close
 * handling and then destroys its object, so each instance is used only once.
 */
using System;
using TMPro;
using UnityEngine;

public class SimplePopup : OverlayedCloseableUI
{
	[SerializeField]
	private TextMeshProUGUI title;

	[SerializeField]
	private TextMeshProUGUI body;

	private Action onClose;

	public void Setup(string title, string body, Action onClose)
	{
		this.title.text = title;
		this.body.text = body;
		this.onClose = onClose;
		Open();
	}

	public override void Close()
	{
		base.Close();
	}

	protected override void OnClosed()
	{
		onClose?.Invoke();
		base.OnClosed();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
