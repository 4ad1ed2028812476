/*
 * Stores a DateTime for Unity's serializer as the long produced by ToBinary, converting in the
 * serialization callbacks.
 */
using System;
using UnityEngine;

namespace Lormero.Serialization
{
    [Serializable]
    public struct SerializableDateTime : ISerializationCallbackReceiver
    {
        [SerializeField] private long value;

        public DateTime Value { get; set; }

        public SerializableDateTime(DateTime time)
        {
            Value = time;
            // OnBeforeSerialize sets this long from Value before it is written out.
            value = 0;
        }

        /// <summary>
        /// FromBinary restores the ticks and the Kind that ToBinary packed together.
        /// </summary>
        void ISerializationCallbackReceiver.OnAfterDeserialize() { Value = DateTime.FromBinary(value); }

        void ISerializationCallbackReceiver.OnBeforeSerialize() { value = Value.ToBinary(); }

        public static implicit operator SerializableDateTime(DateTime time) { return new SerializableDateTime(time); }
    }
}
