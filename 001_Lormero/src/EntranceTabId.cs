/// <summary>
/// Two entrance tabs, common and epic upgrades, with the same member names as AttractionTabId.
/// </summary>
public enum EntranceTabId
{
    CommonUpgrades,
    EpicUpgrades
}
