/*
 * A screen-space overlay canvas that is hidden on Awake and shown to block input; Enable can also
 * turn off Escape handling, which Disable always turns back on.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class FullscreenRaycastBlocker : MonoBehaviour
{
	private void Awake()
	{
		GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
		gameObject.SetActive(false);
	}

	public void Enable(bool disableBackButton = true)
	{
		GameSession.Current.UIManager.Closeables.HandleBackButton = !disableBackButton;
		gameObject.SetActive(true);
	}

	public void Disable()
	{
		GameSession.Current.UIManager.Closeables.HandleBackButton = true;
		gameObject.SetActive(false);
	}
}
