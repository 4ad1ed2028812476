/*
 * Callback type reporting which of three management center tabs, Build, Prestige or EpicUpgrades,
 * is selected.
 */
using Lormero;

public delegate void ManagementCenterTabChangedHandler(ManagementCenterTabId selectedTab);

public enum ManagementCenterTabId
{
	Build,
	Prestige,
	EpicUpgrades
}
