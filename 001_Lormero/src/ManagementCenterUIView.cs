/*
 * Fullscreen management center with a tab strip. Initialize must run before Open, because it
 * builds the Tabs array, which holds only the build tab, and registers the tab ids with the
 * selector. Open(tab) opens the matching tab view, closes the others, marks the tab active and
 * then opens the screen itself. Tab changes made by the user come back through OnTabChanged, with
 * the integer cast back to a tab id.
 */
using System.Linq;
using UnityEngine;

public class ManagementCenterUIView : ColoredFullscreenUI
{
	[SerializeField] private TabSelectionUI                 tabSelection;
	[SerializeField] private ManagementCenterBuildTabUIView buildTabContents;

	public ManagementCenterBuildTabUIView BuildTab => buildTabContents;
	
	public IManagementCenterTabView[] Tabs { get; private set; }

	public void Initialize()
	{
		Tabs = new IManagementCenterTabView[] { BuildTab };

		// Tab ids are handed to the selector as the enum's integer values, and every later
		// selector call in this class converts them the same way.
		tabSelection.Setup(Tabs.Select(x => (int)x.Id));
		tabSelection.OnTabSelected += HandleTabChanged;
	}

	public void Open(ManagementCenterTabId tabToOpen)
	{
		foreach (var managementCenterTabContainer in Tabs)
		{
			// Each registered tab gets exactly one Open or Close call, so at most one tab view is
			// left open.
			if(managementCenterTabContainer.Id == tabToOpen)
				managementCenterTabContainer.Open();
			else
				managementCenterTabContainer.Close();
		}

		tabSelection.SetTabAsActive((int)tabToOpen);
		Open();
	}

	public void HideTab(ManagementCenterTabId tabId) => tabSelection.HideTab((int)tabId);
	public void ShowTab(ManagementCenterTabId tabId) => tabSelection.ShowTab((int)tabId);
	public void SetTabInteractable(ManagementCenterTabId tabId, bool interactable) => tabSelection.SetTabInteractable((int)tabId, interactable);

	public void SetBuildNotificationActive(bool available) => tabSelection.GetTabById((int) ManagementCenterTabId.Build).SetNotificationActive(available);
	public void SetEpicNotificationActive(bool available) => tabSelection.GetTabById((int) ManagementCenterTabId.EpicUpgrades).SetNotificationActive(available);

	public void ResetScroll() => buildTabContents.ResetScroll();

	private void HandleTabChanged(int selectedTabId)
	{
		OnTabChanged.Invoke((ManagementCenterTabId) selectedTabId);
	}

	public event ManagementCenterTabChangedHandler OnTabChanged;
}
