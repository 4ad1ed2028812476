/*
 * Keeps one close-game popup in a static field, instantiating it from Resources on first request
 * or after it is destroyed; Lazy waits until Value is read.
 */
using System;
using UnityEngine;

public static class CloseGamePopupViewFactory
{
	private static CloseGamePopupUIView popupInstance;

	public static Lazy<CloseGamePopupUIView> LazyCreateUI(Transform parent)
	{
		return new Lazy<CloseGamePopupUIView>(() => CreateUI(parent));
	}

	public static CloseGamePopupUIView CreateUI(Transform parent)
	{
		if (popupInstance == null)
		{
			popupInstance = UnityEngine.Object.Instantiate(Resources.Load<CloseGamePopupUIView>("CloseGamePopupUIView"), parent);
		}

		return popupInstance;
	}
}
