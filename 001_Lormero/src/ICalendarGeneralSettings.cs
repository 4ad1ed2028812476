/// <summary>
/// Schedule-wide calendar settings: schedule length and cooldown, events-per-schedule range,
/// acceptance and offline windows, prize requirement ratio, hard currency reward, later local
/// notification times and an auto-accept flag.
/// </summary>
public interface ICalendarGeneralSettings
{
    float ScheduleDuration { get; }
    float NewScheduleCooldown { get; }
    int EventsPerScheduleMin { get; }
    int EventsPerScheduleMax { get; }
    float TimeToAccept { get; }
    float MaxDurationTime { get; }
    float ExtraPercentOverEventTime { get; }
    float OfflineTimeToAccept { get; }
    float OfflineRemainingEventTimeMax { get; }
    float PrizeRequirementRatio { get; }
    int HardCurrencyReward { get; }
    float SecondLocalNotificationTime { get; }
    float ThirdLocalNotificationTime { get; }
    bool AutoAccept { get; }
}
