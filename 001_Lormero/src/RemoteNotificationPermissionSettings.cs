/*
 * Gives the flag for repeating the notification popup from Value, using the shared Instance.
 */
using Lormero.RemoteConfig;

public class RemoteNotificationPermissionSettings : RemoteConfigSettings<NotificationPermissionSettings>, INotificationPermissionSettings
{
    public static RemoteNotificationPermissionSettings Instance { get; } = new RemoteNotificationPermissionSettings();

    public bool RepeatNotificationPopup => Value.RepeatNotificationPopup;
}
