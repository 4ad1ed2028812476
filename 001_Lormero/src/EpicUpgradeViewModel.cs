using UnityEngine;

/// <summary>
/// What the epic upgrade screens show of one upgrade: the entrance's upgrade raises the entrance
/// income, every other one a stadium's income.
/// </summary>
public class EpicUpgradeViewModel
{
    private readonly EpicUpgradeModel model;
    private readonly EpicUpgradeId upgradeId;
    private readonly LocalizedText title;
    private readonly LocalizedText description;

    public int Id => model.Id;
    public string Title => title;
    public string Description => description;
    public Sprite Icon => ResourcesDatabase<EpicUpgradeIconDatabase>.Instance.GetById(upgradeId).Icon;
    public CurrencyInfo NextUpgradeCost => model.NextUpgradeCost;
    public bool IsMaxLevel => model.IsMaxLevel;
    public float Level => model.Level;
    public float MaxLevel => model.MaxLevel;

    public EpicUpgradeViewModel(EpicUpgradeModel model)
    {
        this.model = model;
        upgradeId = model.WorkstationId == WorkstationId.Entrance ? EpicUpgradeId.EntranceIncome : EpicUpgradeId.StadiumsIncome;
        title = new LocalizedText($"Main/epic_upgrade_{(int)upgradeId}_title");
        description = new LocalizedText($"Main/epic_upgrade_{(int)upgradeId}_description");
    }
}
