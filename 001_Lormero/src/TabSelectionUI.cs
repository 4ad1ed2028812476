/*
 * Coordinates a fixed array of tab buttons. Awake subscribes to each button's selection and
 * forwards it as OnTabSelected, or logs a warning when nothing listens. Setup assigns ids by
 * position, and the other methods find tabs by id. Lookups use First, so an unknown id throws
 * InvalidOperationException, and with duplicate ids the first match wins.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TabSelectionUI : MonoBehaviour, IInteractable
{
	[SerializeField]
	private TabButtonUI[] tabs;

	public bool Interactable
	{
		get
		{
			// Returns true if at least one tab is interactable, so a partly locked bar still
			// reports interactable.
			return tabs.Any((TabButtonUI x) => x.Interactable);
		}
		set
		{
			tabs.ForEach(delegate(TabButtonUI x)
			{
				x.Interactable = value;
			});
		}
	}

	public event TabSelectedHandler OnTabSelected;

	private void Awake()
	{
		AddListeners();
	}

	public void Setup(IEnumerable<int> tabIds)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			// The i-th id goes to the i-th tab. A sequence shorter than the tab array makes
			// ElementAt throw, and extra ids are ignored.
			tabs[i].Setup(tabIds.ElementAt(i));
		}
	}

	public void SetColors(Color activeColor, Color inactiveColor, Color textColor)
	{
		TabButtonUI[] array = tabs;
		foreach (TabButtonUI tabButtonUI in array)
		{
			tabButtonUI.SetColors(activeColor, inactiveColor, textColor);
		}
	}

	public TabButtonUI GetTabById(int id)
	{
		return tabs.First((TabButtonUI x) => x.TabId == id);
	}

	private void AddListeners()
	{
		TabButtonUI[] array = tabs;
		foreach (TabButtonUI tabButtonUI in array)
		{
			tabButtonUI.OnSelected += RaiseTabSelected;
		}
	}

	private void RaiseTabSelected(int selectedTabId)
	{
		if (this.OnTabSelected == null)
		{
			UnityEngine.Debug.LogWarning("No listeners for OnTabSelected");
		}
		else
		{
			this.OnTabSelected(selectedTabId);
		}
	}

	public void SetTabAsActive(int tabId)
	{
		TabButtonUI[] array = tabs;
		foreach (TabButtonUI tabButtonUI in array)
		{
			if (tabButtonUI.TabId == tabId)
			{
				tabButtonUI.SetAsActive();
			}
			else
			{
				tabButtonUI.SetAsInactive();
			}
		}
	}

	public void HideTab(int tabId)
	{
		tabs.First((TabButtonUI x) => x.TabId == tabId).Hide();
	}

	public void ShowTab(int tabId)
	{
		tabs.First((TabButtonUI x) => x.TabId == tabId).Show();
	}

	public void SetTabInteractable(int tabId, bool interactable)
	{
		tabs.First((TabButtonUI x) => x.TabId == tabId).Interactable = interactable;
	}
}
