using System;
using Newtonsoft.Json;
using UnityEngine;

#if UNITY_ANDROID && !UNITY_EDITOR
using Firebase;
using Firebase.Messaging;
using Firebase.Functions;
#endif

public class FirebasePushNotification : IDisposable
{
    public void Dispose()
    {
    }

}
