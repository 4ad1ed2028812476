/*
 * Immutable general tuning for the calendar, read from JSON remote config and compared setting by
 * setting. Opt-in serialization means only the [JsonProperty] members are read, and two of them
 * use JSON keys that differ from their property names. CalendarModel and CalendarScheduleModel
 * read the duration, cooldown, prize ratio and reward values to time schedules and pay the
 * completion bonus.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class CalendarGeneralSettings : ICalendarGeneralSettings, IEquatable<CalendarGeneralSettings>
{
    #region ICalendarGeneralSettings

    [JsonProperty] public float ScheduleDuration { get; }
    /// <summary>
    /// Seconds added after ScheduleDuration before the next schedule may begin. CalendarModel sums
    /// the two as one full cycle, so 3600 and 600 give a new schedule 4200 seconds after StartTime.
    /// </summary>
    [JsonProperty] public float NewScheduleCooldown { get; }
    [JsonProperty] public int EventsPerScheduleMin { get; }
    [JsonProperty] public int EventsPerScheduleMax { get; }
    [JsonProperty] public float TimeToAccept { get; }
    [JsonProperty] public float MaxDurationTime { get; }
    [JsonProperty] public float ExtraPercentOverEventTime { get; }
    [JsonProperty] public float OfflineTimeToAccept { get; }
    [JsonProperty] public float OfflineRemainingEventTimeMax { get; }
    /// <summary>
    /// Read from the JSON key bonusAfterCompleting. It is a fraction of a schedule's events:
    /// CalendarScheduleModel truncates Events.Length times this value, so 5 events at 0.5 require 2
    /// triggered events for the reward.
    /// </summary>
    [JsonProperty("bonusAfterCompleting")] public float PrizeRequirementRatio { get; }
    [JsonProperty] public int HardCurrencyReward { get; }
    [JsonProperty] public float SecondLocalNotificationTime { get; }
    [JsonProperty] public float ThirdLocalNotificationTime { get; }
    /// <summary>
    /// Read from the JSON key enableAutoAccept.
    /// </summary>
    [JsonProperty("enableAutoAccept")] public bool AutoAccept { get; }

    #endregion

    #region Constructor

    public CalendarGeneralSettings(float scheduleDuration, float newScheduleCooldown, int eventsPerScheduleMin, int eventsPerScheduleMax, float timeToAccept, float maxDurationTime, float extraPercentOverEventTime, float offlineTimeToAccept, float offlineRemainingEventTimeMax, float prizeRequirementRatio, int hardCurrencyReward, float secondLocalNotificationTime, float thirdLocalNotificationTime, bool autoAccept)
    {
        ScheduleDuration = scheduleDuration;
        NewScheduleCooldown = newScheduleCooldown;
        EventsPerScheduleMin = eventsPerScheduleMin;
        EventsPerScheduleMax = eventsPerScheduleMax;
        TimeToAccept = timeToAccept;
        MaxDurationTime = maxDurationTime;
        ExtraPercentOverEventTime = extraPercentOverEventTime;
        OfflineTimeToAccept = offlineTimeToAccept;
        OfflineRemainingEventTimeMax = offlineRemainingEventTimeMax;
        PrizeRequirementRatio = prizeRequirementRatio;
        HardCurrencyReward = hardCurrencyReward;
        SecondLocalNotificationTime = secondLocalNotificationTime;
        ThirdLocalNotificationTime = thirdLocalNotificationTime;
        AutoAccept = autoAccept;
    }

    #endregion

    /// <summary>
    /// Returns false for null. Otherwise all fourteen settings must match with exact ==, floats
    /// included, so values that differ only by rounding count as different.
    /// </summary>
    public bool Equals(CalendarGeneralSettings other)
    {
        return other != null
               && ScheduleDuration == other.ScheduleDuration
               && NewScheduleCooldown == other.NewScheduleCooldown
               && EventsPerScheduleMin == other.EventsPerScheduleMin
               && EventsPerScheduleMax == other.EventsPerScheduleMax
               && TimeToAccept == other.TimeToAccept
               && MaxDurationTime == other.MaxDurationTime
               && ExtraPercentOverEventTime == other.ExtraPercentOverEventTime
               && OfflineTimeToAccept == other.OfflineTimeToAccept
               && OfflineRemainingEventTimeMax == other.OfflineRemainingEventTimeMax
               && PrizeRequirementRatio == other.PrizeRequirementRatio
               && HardCurrencyReward == other.HardCurrencyReward
               && SecondLocalNotificationTime == other.SecondLocalNotificationTime
               && ThirdLocalNotificationTime == other.ThirdLocalNotificationTime
               && AutoAccept == other.AutoAccept;
    }
}
