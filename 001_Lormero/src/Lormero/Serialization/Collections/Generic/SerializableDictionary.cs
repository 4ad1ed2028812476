/*
 * Lets Unity's serializer store a dictionary by copying its entries into two parallel lists before
 * serialization, then rebuilding the dictionary from those lists afterward and emptying them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lormero.Serialization.Collections.Generic
{
    [Serializable]
    public abstract class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
    {
        [SerializeField] private List<TKey> keys;

        [SerializeField] private List<TValue> values;

        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            Clear();
            var count = keys.Count;
            for (var i = 0; i < count; i++)
            {
                // Keys and values pair up by index, so a duplicate key makes Add throw, and a
                // values list shorter than keys throws out of range.
                Add(keys[i], values[i]);
            }

            keys.Clear();
            values.Clear();
        }

        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
            if (keys == null) { keys = new List<TKey>(Count); }
            else { keys.Clear(); }

            if (values == null) { values = new List<TValue>(Count); }
            else { values.Clear(); }
            foreach (var item in this)
            {
                keys.Add(item.Key);
                values.Add(item.Value);
            }
        }
    }
}
