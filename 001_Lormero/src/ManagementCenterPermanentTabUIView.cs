/*
 * Tab view that reports the EpicUpgrades id and whose Open and Close do nothing.
 */
using UnityEngine;

public class ManagementCenterPermanentTabUIView : IManagementCenterTabView
{
	public ManagementCenterTabId Id => ManagementCenterTabId.EpicUpgrades;
	public void Close()
	{
	}

	public void Open()
	{
	}
}
