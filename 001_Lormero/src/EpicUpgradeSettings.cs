/*
 * Holds the epic upgrade table read from the "values" JSON field and exposes it read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class EpicUpgradeSettings : IEpicUpgradeSettings, IRemoteConfigurable<EpicUpgradeSettings>, IEquatable<EpicUpgradeSettings>
{
    [JsonProperty("values")] public readonly EpicUpgradeData[] EpicUpgrades;

    /// <summary>
    /// The accessors store no handler, so subscribing does nothing and listeners are never called
    /// from here.
    /// </summary>
    public event Action OnUpdate
    {
        add
        { }
        remove
        { }
    }

    IReadOnlyList<EpicUpgradeData> IEpicUpgradeSettings.EpicUpgrades => EpicUpgrades;

    public EpicUpgradeSettings(EpicUpgradeData[] questData)
    {
        EpicUpgrades = questData;
    }

    public bool Equals(EpicUpgradeSettings other)
    {
        return other != null && EpicUpgrades.SequenceEqual(other.EpicUpgrades);
    }
}
