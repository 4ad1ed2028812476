/*
 * Fixed list of achievement definitions. Its OnUpdate accessors do nothing, so subscribers are
 * never called. Equality compares both arrays element by element, in order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;

public class AchievementSettings : IAchievementSettings, IEquatable<AchievementSettings>
{
    public event Action OnUpdate
    {
        add { }
        remove { }
    }

    IReadOnlyList<AchievementData> IAchievementSettings.Achievements => Achievements;

    [JsonProperty] public readonly AchievementData[] Achievements;

    public AchievementSettings(AchievementData[] questData)
    {
        Achievements = questData;
    }

    public bool Equals(AchievementSettings other)
    {
        return other != null && Achievements.SequenceEqual(other.Achievements);
    }
}
