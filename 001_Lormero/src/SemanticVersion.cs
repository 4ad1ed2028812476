/*
 * Holds a major.minor.patch version, compared one part at a time from Major down. It can be built
 * from three ints or from a dotted string.
 */
using System;
using Newtonsoft.Json;

/// <summary>
/// Major.minor.patch version of the game and of a save; compared part by part.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class SemanticVersion : IComparable<SemanticVersion>, IEquatable<SemanticVersion>
{
    public static SemanticVersion ZeroVersion { get; } = new SemanticVersion(0, 0, 0);

    [JsonProperty] public int Major { get; }
    [JsonProperty] public int Minor { get; }
    [JsonProperty] public int Patch { get; }

    [JsonConstructor]
    public SemanticVersion(int major, int minor, int patch)
    {
        Major = major;
        Minor = minor;
        Patch = patch;
    }

    /// <summary>
    /// Reads "1.2.3"; missing parts are 0, so "1.2" is 1.2.0.
    /// </summary>
    public SemanticVersion(string version)
    {
        var parts = Array.ConvertAll(version.Split('.'), int.Parse);
        Major = parts[0];
        Minor = parts.Length > 1 ? parts[1] : 0;
        Patch = parts.Length > 2 ? parts[2] : 0;
    }

    public int CompareTo(SemanticVersion other)
    {
        // Any version ranks above null.
        if (other is null) return 1;
        if (Major != other.Major) return Major.CompareTo(other.Major);
        if (Minor != other.Minor) return Minor.CompareTo(other.Minor);
        return Patch.CompareTo(other.Patch);
    }

    /// <summary>
    /// Handles a null left operand so the operators never call into null; two nulls compare as
    /// equal.
    /// </summary>
    private static int Compare(SemanticVersion a, SemanticVersion b) => a is null ? (b is null ? 0 : -1) : a.CompareTo(b);

    public static bool operator <(SemanticVersion a, SemanticVersion b) => Compare(a, b) < 0;
    public static bool operator >(SemanticVersion a, SemanticVersion b) => Compare(a, b) > 0;
    public static bool operator ==(SemanticVersion a, SemanticVersion b) => Compare(a, b) == 0;
    public static bool operator !=(SemanticVersion a, SemanticVersion b) => Compare(a, b) != 0;

    public bool Equals(SemanticVersion other) => Compare(this, other) == 0;
    public override bool Equals(object obj) => obj is SemanticVersion other && Equals(other);
    /// <summary>
    /// Equal versions match in all three parts, so hashing the three parts agrees with Equals;
    /// "1.2" and "1.2.0" are equal and hash alike.
    /// </summary>
    public override int GetHashCode() => (Major, Minor, Patch).GetHashCode();
    public override string ToString() => $"{Major}.{Minor}.{Patch}";
}
