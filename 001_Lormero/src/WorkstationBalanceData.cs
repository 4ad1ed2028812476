/*
 * Immutable balance record for one workstation read from JSON, where only fields marked
 * JsonProperty are mapped, each to its attribute's key. Equals compares every field, the bonus and
 * level arrays element by element.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Lormero;

[JsonObject(MemberSerialization.OptIn)]
public class WorkstationBalanceData : IRemoteConfigurable<WorkstationBalanceData>, IEquatable<WorkstationBalanceData>
{
    [JsonProperty("buildingId")]
    public readonly WorkstationId Id;

    [JsonProperty("incomeMaxLevel")]
    public readonly int MaxLevel;

    /// <summary>
    /// Cost of the first upgrade; each later upgrade cost is the previous one multiplied by
    /// CostIncrease.
    /// </summary>
    [JsonProperty("upgradeIncomeBase")]
    public readonly Number BaseCost;

    [JsonProperty("upgradeIncomeIncrease")]
    public readonly float CostIncrease;

    [JsonProperty("incomeBase")]
    public readonly Number BaseIncome;

    /// <summary>
    /// Added to the income at each level after the first, scaled by the product of level bonuses
    /// reached so far.
    /// </summary>
    [JsonProperty("incomeIncrease")]
    public readonly Number IncomeIncrease;

    [JsonProperty("loopTime")]
    public readonly float GenerationTime;

    [JsonProperty("minCity")]
    public readonly MapId MinimumPrestige;

    [JsonProperty("buildCost")]
    public readonly Number BuildCost;

    /// <summary>
    /// Needs at least one entry, in ascending level order, because the model reads the first entry
    /// and steps forward through the rest.
    /// </summary>
    [JsonProperty("levelBonus")]
    public readonly WorkstationLevelBonusData[] LevelBonuses;

    /// <summary>
    /// Rows indexed by level minus one; rows whose queue size or capacity is zero don't count
    /// toward the max queue or capacity level.
    /// </summary>
    [JsonProperty("upgrades")]
    public readonly WorkstationLevelBalanceData[] LevelBalances;

    [JsonProperty("individualInterestScoreMax")]
    public readonly int MaxScore;

    public WorkstationBalanceData(WorkstationId id, int maxLevel, Number baseCost, float costIncrease,
        Number baseIncome, Number incomeIncrease, float generationTime, MapId minimumPrestige,
        Number buildCost, WorkstationLevelBonusData[] levelBonuses, WorkstationLevelBalanceData[] levelBalances,
        int maxScore)
    {
        Id = id;
        MaxLevel = maxLevel;
        BaseCost = baseCost;
        CostIncrease = costIncrease;
        BaseIncome = baseIncome;
        IncomeIncrease = incomeIncrease;
        GenerationTime = generationTime;
        MinimumPrestige = minimumPrestige;
        BuildCost = buildCost;
        LevelBonuses = levelBonuses;
        LevelBalances = levelBalances;
        MaxScore = maxScore;
    }

    public bool Equals(WorkstationBalanceData other)
    {
        // The three cheap scalar checks run first, so the array comparisons only happen when they
        // match.
        if (Id.Equals(other.Id) && MaxLevel.Equals(other.MaxLevel) && BaseCost.Equals(other.BaseCost))
        {
            return CostIncrease.Equals(other.CostIncrease) && BaseIncome.Equals(other.BaseIncome) &&
                   IncomeIncrease.Equals(other.IncomeIncrease)
                   && GenerationTime.Equals(other.GenerationTime) &&
                   MinimumPrestige.Equals(other.MinimumPrestige) && BuildCost.Equals(other.BuildCost) &&
                   LevelBonuses.SequenceEqual(other.LevelBonuses) && LevelBalances.SequenceEqual(other.LevelBalances)
                   && MaxScore.Equals(other.MaxScore);
        }

        return false;
    }
}
