/*
 * Settings with an update event and a flag for repeating the notification permission popup.
 */
using System;

public interface INotificationPermissionSettings {
    event Action OnUpdate;

    bool RepeatNotificationPopup { get; }
}
