/*
 * Per-platform alert bridge: show, dismiss, dismissal callback registration, and named string
 * events passed in.
 */
using System;

namespace PaperPlaneTools
{
	public interface IAlertPlatformAdapter
	{
		void SetOnDismiss(Action action);
		void Show(Alert alert);
		void Dismiss();

		void HandleEvent(string name, string value);
	}
}
