/*
 * Shared instance that serves the remotely configured epic upgrade list through
 * IEpicUpgradeSettings. Each read goes through Value.
 */
using System.Collections.Generic;
using Lormero.RemoteConfig;

public class EpicUpgradeRemoteSettings : RemoteConfigSettings<EpicUpgradeSettings>, IEpicUpgradeSettings
{
    public static EpicUpgradeRemoteSettings Instance { get; } = new EpicUpgradeRemoteSettings();

    public IReadOnlyList<EpicUpgradeData> EpicUpgrades => Value.EpicUpgrades;
}
