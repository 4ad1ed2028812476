// Stands in for the Facebook SDK's app-event logging: events are logged.
using UnityEngine;

public class FacebookManager
{
    public void LogAppEvent(string eventName)
    {
        Debug.Log($"[Facebook stand-in] app event {eventName}");
    }
}
