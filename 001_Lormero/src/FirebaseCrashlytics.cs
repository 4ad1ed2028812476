using System;
using UnityEngine;
using System.Collections.Generic;

#if !UNITY_EDITOR && UNITY_ANDROID
using Firebase;
using Firebase.Crashlytics;
#endif

public class FirebaseCrashlytics : IDisposable
{
    readonly Queue<KeyValuePair<string, string>> metadataQueue = new Queue<KeyValuePair<string, string>>();

    string userId;

    #region Properties

    bool DependencyAvailable =>
#if !UNITY_EDITOR && UNITY_ANDROID
        FirebaseManager.DependencyAvailable;
#elif UNITY_EDITOR
        false;
#else
        false;
#endif

    #endregion

    #region External

    public void Initialize()
    {
        Application.logMessageReceivedThreaded -= HandleLogMessage;
        Application.logMessageReceivedThreaded += HandleLogMessage;

        ApplyPendingMetaData();
    }

    public void OnMetadataSet(string key, string value)
    {
        metadataQueue.Enqueue(new KeyValuePair<string, string>(key, value));

        if (!DependencyAvailable)
        {
            return;
        }

        ApplyPendingMetaData();
    }

    public void OnUserIdSet(string id)
    {
        userId = id;
    }

    public void Log(string message)
    {
#if !UNITY_EDITOR && UNITY_ANDROID            
        Crashlytics.Log(message);
#endif
    }

    public void LogException(Exception exception)
    {
#if !UNITY_EDITOR && UNITY_ANDROID            
        Crashlytics.LogException(exception);
#endif
    }

    private void ApplyPendingMetaData()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        if (!FirebaseManager.DependencyAvailable)
        {
            return;
        }

        if (!string.IsNullOrEmpty(userId))
        {
            Crashlytics.SetUserId(userId);
        }

        while (metadataQueue.Count > 0)
        {
            var meta = metadataQueue.Dequeue();

            Crashlytics.SetCustomKey(meta.Key, meta.Value);
        }
#endif
    }

    #endregion
    private void HandleLogMessage(string condition, string stackTrace, LogType type)
    {
        if (type != LogType.Exception)
            Log(type + ": " + condition);
    }

    public void Dispose()
    {
        Application.logMessageReceivedThreaded -= HandleLogMessage;
    }
}
