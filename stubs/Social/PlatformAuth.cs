// Stands in for the platform sign-in service (Google Play Games / Game Center). There is no
// platform here: the device's local player signs in at once, under an id made from the device id.
using System;
using UnityEngine;

public enum PlatformAuthState
{
    Disconnected,
    Connected
}

public class PlatformAuth
{
    public bool Authenticated => State == PlatformAuthState.Connected;
    public PlatformAuthState State { get; private set; }
    public string UserId { get; private set; }

    public void Authenticate(Action<bool> callback)
    {
        UserId = "local_" + SystemInfo.deviceUniqueIdentifier;
        State = PlatformAuthState.Connected;
        callback(true);
    }
}
