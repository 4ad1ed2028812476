using System;
using Newtonsoft.Json;
using UnityEngine;

#if !UNITY_EDITOR && UNITY_ANDROID
using Firebase.Extensions;
using Firebase;
using Firebase.Storage;
#endif

public class FirebaseCloudStorage : IDisposable
{
    public void Dispose()
    {
    }
}
