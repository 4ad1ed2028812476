/*
 * Remote setting that turns on repeated notification-permission prompts. It is filled through its
 * constructor because the property has no setter.
 */
using Newtonsoft.Json;
using System;

[JsonObject(MemberSerialization.OptIn)]
public class NotificationPermissionSettings : INotificationPermissionSettings, IEquatable<NotificationPermissionSettings>
{
	/// <summary>
	/// Empty accessors, so subscribed handlers are dropped.
	/// </summary>
	public event Action OnUpdate { add { } remove { } }

	[JsonProperty]
	public bool RepeatNotificationPopup { get; }

	public NotificationPermissionSettings(bool repeatNotificationPopup)
	{
		RepeatNotificationPopup = repeatNotificationPopup;
	}

	public bool Equals(NotificationPermissionSettings other)
	{
		return other != null &&
			RepeatNotificationPopup == other.RepeatNotificationPopup;
	}
}
