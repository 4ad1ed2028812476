using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Lormero.RemoteConfig
{
    /// <summary>
    /// The value of one remote config key. It starts at the shipped default (by default the JSON in
    /// Resources/RemoteConfig/&lt;key&gt;), and a fetched value replaces it only when it differs.
    /// </summary>
    public class RemoteValue<T>
    {
        private const string DEFAULTS_PATH = "RemoteConfig/";

        public event Action OnValueChange;

        public T Value { get; private set; }

        public RemoteValue(string key) : this(key, JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>(DEFAULTS_PATH + key).text))
        {
        }

        public RemoteValue(string key, T defaultValue)
        {
            Value = defaultValue;
            RemoteSettings.Register(key, Apply);
        }

        private void Apply(string json)
        {
            T value = JsonConvert.DeserializeObject<T>(json);
            if (EqualityComparer<T>.Default.Equals(Value, value))
            {
                return;
            }

            Value = value;
            OnValueChange?.Invoke();
        }
    }
}
