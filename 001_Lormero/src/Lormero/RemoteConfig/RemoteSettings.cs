using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Lormero.RemoteConfig
{
    /// <summary>
    /// The remote config. Each RemoteValue registers its key here and takes the fetched value of
    /// it. With no remote service, the fetched values are those of remote-config.json in the data
    /// folder, one key per setting, read at start and on each Fetch.
    /// </summary>
    public static class RemoteSettings
    {
        private const string REMOTE_CONFIG_FILE = "remote-config.json";

        private static readonly Dictionary<string, Action<string>> values = new Dictionary<string, Action<string>>();
        private static JObject fetchedValues = ReadRemoteConfig();

        public static RemoteValue<bool> CalendarAB { get; } = new RemoteValue<bool>(nameof(CalendarAB));
        public static RemoteValue<CalendarSettings> CalendarSettings { get; } = new RemoteValue<CalendarSettings>(nameof(CalendarSettings));

        public static void Fetch()
        {
            fetchedValues = ReadRemoteConfig();
            foreach (var value in values)
            {
                ApplyFetchedValue(value.Key, value.Value);
            }
        }

        internal static void Register(string key, Action<string> apply)
        {
            values[key] = apply;
            ApplyFetchedValue(key, apply);
        }

        private static void ApplyFetchedValue(string key, Action<string> apply)
        {
            // Remote config serves strings; a value written as plain JSON in the file is taken as is.
            if (fetchedValues?[key] is JToken value)
            {
                apply(value.Type == JTokenType.String ? (string)value : value.ToString(Formatting.None));
            }
        }

        private static JObject ReadRemoteConfig()
        {
            string path = Path.Combine(Application.persistentDataPath, REMOTE_CONFIG_FILE);
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : null;
        }
    }
}
