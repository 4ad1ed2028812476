/*
 * Shows a closeable panel on Open and raises static opened and closed events that every
 * full-screen panel shares.
 */
using System;

public class BaseFullscreenUI : CloseableUI
{
	public static event Action OnUIOpened;
	public static event Action OnUIClosed;

	public virtual void Open()
	{
		this.gameObject.SetActive(true);
		OnUIOpened?.Invoke();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		OnUIClosed?.Invoke();
	}
}
