/*
 * JSON wrapper holding the array of local notification entries.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class LocalNotificationModel
{
    [JsonProperty]
    public readonly LocalNotificationDatabaseEntry[] LocalNotifications;
}
