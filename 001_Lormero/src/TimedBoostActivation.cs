/*
 * Records one boost: its scope (type, map, workstation), its start time, its multiplier and its
 * length in seconds, all serialized through fields. End time, time left and time spent are
 * computed from StartDate and Duration against the current UTC clock. Only Multiplier and Duration
 * can change after creation.
 */
using System;
using Newtonsoft.Json;
using Lormero.Formatters;

[JsonObject(MemberSerialization.Fields)]
public class TimedBoostActivation : IEquatable<TimedBoostActivation>
{
    [JsonProperty]
    public readonly string Id;
    [JsonProperty]
    public readonly MapId MapId;
    [JsonProperty]
    public readonly WorkstationId WorkstationId;
    [JsonProperty]
    public readonly TimedBoostType BoostType;
    [JsonProperty]
    public readonly DateTime StartDate;
    [JsonProperty]
    public readonly bool IsPermanent;
    [JsonProperty]
    public float Multiplier { get; set; }
    [JsonProperty]
    public double Duration { get; private set; }
    public string FormattedDuration => IsPermanent 
        ? "∞" 
        : TimeFormatter.Format(Duration, TimeFormatterUnit.All);
    /// <summary>
    /// StartDate stays fixed, so extending Duration moves EndDate and TimeLeft forward. For
    /// example, a boost starting at 10:00:00 with 90 seconds ends at 10:01:30; at 10:01:00 its
    /// TimeLeft is 30 seconds and its TimeSpent is 60.
    /// </summary>
    public DateTime EndDate => StartDate + DurationSpan;
    /// <summary>
    /// Capped at Duration, so a past-due boost reports its full length spent rather than more.
    /// </summary>
    public double TimeSpent => Math.Min((DateTime.UtcNow - StartDate).TotalSeconds, Duration);
    /// <summary>
    /// Measured against DateTime.UtcNow, so StartDate must hold a UTC time, as every shown caller
    /// passes.
    /// </summary>
    public TimeSpan TimeLeft => StartDate.AddSeconds(Duration) - DateTime.UtcNow;
    public TimeSpan DurationSpan => TimeSpan.FromSeconds(Duration);
    
    public TimedBoostActivation(MapId mapId, WorkstationId workstationId, TimedBoostType boostType, DateTime startDate, float multiplier, double duration, string id, bool isPermanent)
    {
        MapId = mapId;
        WorkstationId = workstationId;
        BoostType = boostType;
        StartDate = startDate;
        Multiplier = multiplier;
        Duration = duration;
        Id = id;
        IsPermanent = isPermanent;
    }

    public void IncreaseDuration(double seconds)
    {
        Duration += seconds;
    }
    
    public override string ToString() => $"Id: {Id}, Map: {MapId}, StartDate: {StartDate}, Multiplier: {Multiplier}, Duration: {Duration}";

    /// <summary>
    /// Compares every field, including the mutable Multiplier and Duration, so an activation no
    /// longer equals a copy taken before IncreaseDuration.
    /// </summary>
    public bool Equals(TimedBoostActivation other)
    {
        if (other == null) return false;
        return Id == other.Id &&
               MapId == other.MapId &&
               WorkstationId == other.WorkstationId &&
               Multiplier == other.Multiplier &&
               Duration == other.Duration &&
               BoostType == other.BoostType &&
               StartDate == other.StartDate &&
               IsPermanent == other.IsPermanent;
    }
}
