/*
 * Reads one epic upgrade's level, value and next cost by combining its fixed level table with the
 * shared saved progress. Nothing is cached, so a purchase made through any model on the same
 * progress data shows up at once.
 */
using System;
using System.Linq;
using Lormero;
using UnityEngine;

public class EpicUpgradeModel
{
    private readonly EpicUpgradeData data;
    private readonly EpicUpgradeProgressData progressData;

    public int Id => data.Id;
    public bool IsMaxLevel => Level >= MaxLevel;
    public WorkstationId WorkstationId => data.WorkstationId;
    /// <summary>
    /// Max throws on an empty UpgradeValues array, and IsMaxLevel, Level and the getters below all
    /// depend on it.
    /// </summary>
    public int MaxLevel => data.UpgradeValues.Max(x => x.Level);
    public CurrencyInfo NextUpgradeCost => GetUpgradeCost(Level + 1);
    public float Value => GetValue(Level);
    public int Level
    {
        get
        {
            if (progressData.Upgrades.TryGetValue(Id, out int value))
            {
                // A stored count above the table's top level is clamped, so a stored 7 with
                // MaxLevel 5 reads as 5.
                return Mathf.Min(MaxLevel, value);
            }

            return 0;
        }
    }

    public float MaxValue => GetValue(MaxLevel);
    public float NextValue => GetValue(Level + 1);

    public EpicUpgradeModel(EpicUpgradeProgressData progress, EpicUpgradeData data)
    {
        progressData = progress;
        this.data = data;
    }

    /// <summary>
    /// Buys next upgrade increasing the <see cref="Level"/>
    /// </summary>
    /// <exception cref="InvalidOperationException">When the current level is already maxed</exception>
    public void BuyUpgrade()
    {
        if (IsMaxLevel)
        {
            throw new InvalidOperationException($"Upgrade is already at max level. Id: {Id}");
        }

        if (progressData.Upgrades.ContainsKey(Id))
        {
            progressData.Upgrades[Id]++;
        }
        else
        {
            progressData.Upgrades.Add(Id, 1);
        }
    }

    public float GetValue(int level)
    {
        if (level > MaxLevel)
        {
            return MaxValue;
        }

        // A level with no row gives 0, for example level 0 before any purchase. A level above the
        // top gives the top value, so NextValue at max level equals MaxValue.
        return data.UpgradeValues.FirstOrDefault(x => x.Level == level)?.Value ?? 0f;
    }

    public CurrencyInfo GetUpgradeCost(int level)
    {
        if (level > MaxLevel)
        {
            // An infinite cost at max level makes NextUpgradeCost unaffordable without throwing. A
            // missing level below the top makes First throw.
            return new CurrencyInfo(Number.Infinity, CurrencyType.Hard, MapId.Invalid);
        }

        return new CurrencyInfo(data.UpgradeValues.First(x => x.Level == level).Cost, CurrencyType.Hard, MapId.Invalid);
    }
}
