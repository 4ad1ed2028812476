/*
 * Holds epic upgrade models and their modifiers; upgrades are bought or looked up by integer id,
 * with change and bought events.
 */
using System;
using System.Collections.Generic;

public interface IEpicUpgradeManagerModel: IDisposable
{
    event Action OnUpgradeChange;
    event Action<int> OnUpgradeBought;
    IReadOnlyList<EpicUpgradeModel> Upgrades { get; }
    IEpicUpgradeModifiers Modifiers { get; }
    void BuyUpgrade(int id);
    EpicUpgradeModel GetUpgrade(int id);
}
