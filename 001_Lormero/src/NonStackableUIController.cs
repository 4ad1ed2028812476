/*
 * Makes a group of UIs mutually exclusive: when any member raises OnOpen, every other member is
 * told to close. The subscriptions are made in the constructor and are removed only in Dispose.
 */
using System;

public class NonStackableUIController : IDisposable
{
	private readonly INonStackableUI[] uis;

	public NonStackableUIController(params INonStackableUI[] uis)
	{
		this.uis = uis;
		foreach (INonStackableUI nonStackableUI in uis)
		{
			nonStackableUI.OnOpen += OnUIOpen;
		}
	}

	private void OnUIOpen(INonStackableUI openedUI)
	{
		INonStackableUI[] array = uis;
		foreach (INonStackableUI nonStackableUI in array)
		{
			if (nonStackableUI != openedUI)
			{
				nonStackableUI.Close();
			}
		}
	}

	public void Dispose()
	{
		INonStackableUI[] array = uis;
		foreach (INonStackableUI nonStackableUI in array)
		{
			if (nonStackableUI != null)
			{
				nonStackableUI.OnOpen -= OnUIOpen;
			}
		}
	}
}
