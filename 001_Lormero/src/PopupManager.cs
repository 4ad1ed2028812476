/*
 * Creates simple, alert and confirmation popups from prefabs in Resources and parents them under
 * one shared canvas. The canvas is built lazily on first use and kept across scene loads. Every
 * Display call overwrites that canvas's sorting order, so the latest call sets the layer for all
 * popups already under it.
 */
using System;
using UnityEngine;

public static class PopupManager
{
	private const string ResourcesDefaultPath = "Popups/";

	private const string PopupManagerPath = "Popups/PopupManager";

	private static Canvas _popupContainer;

	private static Canvas PopupContainer
	{
		get
		{
			if (_popupContainer == null)
			{
				// Unity's overloaded == treats a destroyed canvas as null, so a canvas destroyed
				// elsewhere is rebuilt here on the next access instead of being returned dead.
				_popupContainer = UnityEngine.Object.Instantiate(Resources.Load<Canvas>("Popups/PopupManager"));
				UnityEngine.Object.DontDestroyOnLoad(_popupContainer);
			}
			return _popupContainer;
		}
	}

	public static void DisplayDialog(string title, string body, int sortingOrder, Action onClose = null)
	{
		SimplePopup simplePopup = UnityEngine.Object.Instantiate(Resources.Load<SimplePopup>("Popups/SimplePopup"), PopupContainer.transform);
		PopupContainer.sortingOrder = sortingOrder;
		simplePopup.Setup(title, body, onClose);
		simplePopup.Open();
	}

	public static void DisplayAlert(string title, string body, Action onConfirm, string confirmText, int sortingOrder)
	{
		AlertPopup alertPopup = UnityEngine.Object.Instantiate(Resources.Load<AlertPopup>("Popups/AlertPopup"), PopupContainer.transform);
		PopupContainer.sortingOrder = sortingOrder;
		alertPopup.Setup(title, body, onConfirm, confirmText);
		alertPopup.Open();
	}

	public static void DisplayConfirmation(string title, string body, Action onCancel, Action onConfirm, string cancelText, string confirmText, int sortingOrder)
	{
		ConfirmationPopup confirmationPopup = UnityEngine.Object.Instantiate(Resources.Load<ConfirmationPopup>("Popups/ConfirmationPopup"), PopupContainer.transform);
		PopupContainer.sortingOrder = sortingOrder;
		confirmationPopup.Setup(title, body, onCancel, onConfirm, cancelText, confirmText);
		confirmationPopup.Open();
	}
}
