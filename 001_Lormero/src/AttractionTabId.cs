/// <summary>
/// Names the two attraction tabs, common upgrades (0) and epic upgrades (1).
/// </summary>
public enum AttractionTabId
{
    CommonUpgrades,
    EpicUpgrades
}
