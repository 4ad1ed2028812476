using System;
using Newtonsoft.Json;

/// <summary>
/// One bonus step of a workstation: the level it is reached at and the income multiplier it
/// gives. A struct, so a missing entry reads as the default with level 0 and bonus 0.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public readonly struct WorkstationLevelBonusData : IEquatable<WorkstationLevelBonusData>
{
    [JsonProperty("level")]
    public readonly int Level;

    [JsonProperty("bonus")]
    public readonly float Bonus;

    [JsonConstructor]
    public WorkstationLevelBonusData(int level, float bonus)
    {
        Level = level;
        Bonus = bonus;
    }

    public bool Equals(WorkstationLevelBonusData other) => Level == other.Level && Bonus.Equals(other.Bonus);
    public override bool Equals(object obj) => obj is WorkstationLevelBonusData other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(Level, Bonus);

    public static bool operator ==(WorkstationLevelBonusData a, WorkstationLevelBonusData b) => a.Equals(b);
    public static bool operator !=(WorkstationLevelBonusData a, WorkstationLevelBonusData b) => !a.Equals(b);
}
