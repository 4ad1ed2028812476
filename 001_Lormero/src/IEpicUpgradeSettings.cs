/*
 * Settings exposing epic upgrade data and an update event.
 */
using System;
using System.Collections.Generic;

public interface IEpicUpgradeSettings
{
    event Action OnUpdate;
    IReadOnlyList<EpicUpgradeData> EpicUpgrades { get; }
}
