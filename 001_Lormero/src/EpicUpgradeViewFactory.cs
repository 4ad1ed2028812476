/*
 * Keeps one epic upgrade confirmation popup in a static field, instantiating it from Resources
 * only when none exists or the old one was destroyed; the Lazy form defers that call.
 */
using System;
using UnityEngine;

public static class EpicUpgradeViewFactory
{
	private static EpicUpgradeConfirmationUI confirmationUIInstance;

	public static Lazy<EpicUpgradeConfirmationUI> LazyCreateConfirmationPopup(Transform parent)
	{
		return new Lazy<EpicUpgradeConfirmationUI>(() => CreateConfirmationPopup(parent));
	}

	public static EpicUpgradeConfirmationUI CreateConfirmationPopup(Transform parent)
	{
		if (confirmationUIInstance == null)
		{
			confirmationUIInstance = UnityEngine.Object.Instantiate(Resources.Load<EpicUpgradeConfirmationUI>("EpicUpgradeConfirmationUI"), parent);
		}

		return confirmationUIInstance;
	}
}
