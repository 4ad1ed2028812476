/*
 * Gives the income bonus from epic upgrades for a map's workstation or entrance, worked out on
 * demand from settings and saved progress. RefreshModifiers only tells listeners to read the
 * values again.
 */
using System;
using System.Linq;

public class EpicUpgradeModifiers : IEpicUpgradeModifiers
{
    private readonly EpicUpgradeProgressData data;
    private readonly IEpicUpgradeSettings settings;

    public event Action OnRefresh;

    public EpicUpgradeModifiers(EpicUpgradeProgressData data, IEpicUpgradeSettings settings)
    {
        this.data = data;
        this.settings = settings;
    }

    public void RefreshModifiers()
    {
        OnRefresh?.Invoke();
    }

    public float GetEntranceIncome(MapId mapId)
    {
        return GetAttractionIncome(mapId, WorkstationId.Entrance);
    }

    public float GetAttractionIncome(MapId mapId, WorkstationId workstationId)
    {
        // The first upgrade matching both the map and the workstation is used. If none matches,
        // the bonus is 0.
        EpicUpgradeData epicUpgradeData = settings.EpicUpgrades.Where(x => x.MapId == mapId).FirstOrDefault(x => x.WorkstationId == workstationId);
        if (epicUpgradeData == null)
        {
            return 0f;
        }

        EpicUpgradeModel upgradeModel = new EpicUpgradeModel(data, epicUpgradeData);
        return upgradeModel.Value;
    }
}
