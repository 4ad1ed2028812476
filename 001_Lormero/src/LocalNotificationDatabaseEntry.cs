/*
 * JSON record describing one local notification. The Localized properties return Title and Body
 * unchanged, and ToString leaves out Persistent.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class LocalNotificationDatabaseEntry
{
    public string LocalizedTitle => Title;

    public string LocalizedBody => Body;

    [JsonProperty]
    public readonly LocalNotificationType NotificationType;

    [JsonProperty]
    public readonly string Title;

    [JsonProperty]
    public readonly string Body;

    [JsonProperty]
    public readonly bool Persistent;

    [JsonProperty]
    public readonly float ScheduleTime;

    public override string ToString()
    {
        return $"Type: {NotificationType}, Title: {LocalizedTitle}, Body: {LocalizedBody}, ScheduleTime: {ScheduleTime}";
    }
}
