using UnityEngine;
using System;

#if !UNITY_EDITOR && UNITY_ANDROID
using Firebase;
using Firebase.Functions;
#endif
public class FirebaseFunctions : IDisposable
{
    public void Dispose()
    {

    }
}
