using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Badge shown while an ad placement offer is available; clicking it opens the offer.
/// </summary>
public class AdPlacementBadgeUIView : MonoBehaviour
{
	[SerializeField] private Button button;

	public event Action OnClick;

	private void Awake()
	{
		button.onClick.AddListener(RaiseOnClick);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Dispose()
	{
		Destroy(gameObject);
	}

	private void RaiseOnClick()
	{
		OnClick?.Invoke();
	}
}
