using System;

/// <summary>
/// The bonus levels around a level and how many bonuses it has reached; compared by value, so a
/// level that stays between the same two bonus levels gives an equal interval.
/// </summary>
public readonly struct LevelBonusInterval : IEquatable<LevelBonusInterval>
{
    public int BonusIndex { get; }
    public int CurrentBonusLevel { get; }
    public int NextBonusLevel { get; }

    public LevelBonusInterval(int bonusIndex, int currentBonusLevel, int nextBonusLevel)
    {
        BonusIndex = bonusIndex;
        CurrentBonusLevel = currentBonusLevel;
        NextBonusLevel = nextBonusLevel;
    }

    public bool Equals(LevelBonusInterval other) =>
        BonusIndex == other.BonusIndex && CurrentBonusLevel == other.CurrentBonusLevel && NextBonusLevel == other.NextBonusLevel;

    public override bool Equals(object obj) => obj is LevelBonusInterval other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(BonusIndex, CurrentBonusLevel, NextBonusLevel);

    public static bool operator ==(LevelBonusInterval a, LevelBonusInterval b) => a.Equals(b);
    public static bool operator !=(LevelBonusInterval a, LevelBonusInterval b) => !a.Equals(b);
}
