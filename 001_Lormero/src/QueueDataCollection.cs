/*
 * ScriptableObject asset that stores serialized QueueData under reference path strings.
 * SetQueueData always stores a new key, but overwrites an existing one only when the Length
 * differs, and logs each write.
 */
using System;
using Lormero.Serialization.Collections.Generic;
using UnityEngine;

public class QueueDataCollection : ScriptableObject
{
    [Serializable]
    private class QueueDataDictionary : SerializableDictionary<string, QueueData> { }

    [SerializeField] private QueueDataDictionary queueDataDictionary;

    public bool TryGetQueueData(string referencePath, out QueueData data)
    {
        return queueDataDictionary.TryGetValue(referencePath, out data);
    }

    public void SetQueueData(string referencePath, QueueData data)
    {
        bool isDirty = true;

        if (queueDataDictionary.TryGetValue(referencePath, out var previousData))
        {
            // Data of equal Length counts as unchanged and is not written, even if its contents
            // differ.
            isDirty = previousData.Length != data.Length;
        }

        if (isDirty)
        {
            // For a new key previousData is null, so the log shows an empty previous length.
            Debug.Log("previous: " + previousData?.Length + " now: " + data.Length);
            queueDataDictionary[referencePath] = data;
            Debug.Log("queue dirty " + referencePath);
        }
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        queueDataDictionary.Clear();
    }
}
