/*
 * Keeps one map's epic upgrades and handles buying them with hard currency. The list is rebuilt
 * from settings at construction and on each settings update. Every model shares the same progress
 * data, so levels survive a rebuild. A purchase spends currency first, then raises the stored
 * level, refreshes the modifiers, and raises the change and bought events in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero;
using UnityEngine;

public class EpicUpgradeManagerModel : IEpicUpgradeManagerModel, IDisposable
{
    public event Action OnUpgradeChange;
    public event Action<int> OnUpgradeBought;

    private readonly MapId mapId;
    private readonly EpicUpgradeProgressData data;
    private readonly EpicUpgradeModifiers modifiers;
    private readonly IEpicUpgradeSettings settings;
    private readonly IWalletsProvider wallets;
    private readonly List<EpicUpgradeModel> upgrades = new List<EpicUpgradeModel>(10);
    public IReadOnlyList<EpicUpgradeModel> Upgrades => upgrades;
    public IEpicUpgradeModifiers Modifiers => modifiers;

    public EpicUpgradeManagerModel(MapId currentMap, EpicUpgradeProgressData data, IEpicUpgradeSettings settings, IWalletsProvider wallets)
    {
        mapId = currentMap;
        this.data = data;
        modifiers = new EpicUpgradeModifiers(data, settings);
        this.settings = settings;
        this.wallets = wallets;

        settings.OnUpdate += EvaluateActiveUpgrades;
        EvaluateActiveUpgrades();
    }

    /// <summary>
    /// Tries to buy the next upgrade.
    /// </summary>
    /// <exception cref="InvalidOperationException">When the specified upgrade id not found or the upgrade level is at MaxLevel.</exception>
    public void BuyUpgrade(int id)
    {
        // First throws InvalidOperationException when no upgrade has this id.
        EpicUpgradeModel upgradeModel = Upgrades.First(x => x.Id == id);
        if (upgradeModel.IsMaxLevel)
        {
            throw new InvalidOperationException($"Upgrade is already at max level. Id: {id}");
        }

        // A failed spend returns quietly, with no level change and no events.
        if (!wallets.HardCurrencyWallet.Spend(upgradeModel.NextUpgradeCost.IntValue))
        {
            return;
        }

        upgradeModel.BuyUpgrade();
        modifiers.RefreshModifiers();
        OnUpgradeChange?.Invoke();
        OnUpgradeBought?.Invoke(id);
    }

    private void EvaluateActiveUpgrades()
    {
        upgrades.Clear();
        // Only upgrades whose MapId matches this map are kept, and the refresh and change event
        // happen even when the list is unchanged.
        upgrades.AddRange(settings.EpicUpgrades.Where(x => x.MapId == mapId).Select(x => new EpicUpgradeModel(data, x)));
        modifiers.RefreshModifiers();
        OnUpgradeChange?.Invoke();
    }

    public void Dispose()
    {
        settings.OnUpdate -= EvaluateActiveUpgrades;
    }

    public EpicUpgradeModel GetUpgrade(int id)
    {
        return Upgrades.First(x => x.Id == id);
    }
}
