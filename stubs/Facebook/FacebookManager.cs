// Stands in for the Facebook SDK's app-event logging: events are kept in memory and logged.
using System.Collections.Generic;
using UnityEngine;

public class FacebookManager
{
    public static readonly List<string> LoggedEvents = new List<string>();

    public void LogAppEvent(string eventName)
    {
        LoggedEvents.Add(eventName);
        Debug.Log($"[Facebook stand-in] app event {eventName}");
    }
}
