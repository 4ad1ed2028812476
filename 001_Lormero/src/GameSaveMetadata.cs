/*
 * Describes a game save for comparison with its cloud copy: a name, creation and update stamps,
 * and string custom data holding the device and user ids. Only fields marked JsonProperty are
 * serialized, and the JSON constructor rebuilds them. A conflict is reported when the local save
 * is older than the cloud copy or came from a different device.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json;
using UnityEngine;

[JsonObject(MemberSerialization.OptIn)]
public class GameSaveMetadata
{
    public const string DEVICE_ID_KEY = "Device Id";
    public const string USER_ID_KEY = "User Id";

    [JsonProperty] private string name;
    /// <summary>
    /// Both stamps hold DateTime.ToBinary values, as CloudPersistence passes them, and are read
    /// back with FromBinary.
    /// </summary>
    [JsonProperty] private long creationTimeMillis;
    [JsonProperty] private long updatedtimeMillis;
    public string Name => name;
    public DateTime CreationTimeUtc => DateTime.FromBinary(creationTimeMillis);
    public DateTime UpdatedTimeUtc => DateTime.FromBinary(updatedtimeMillis);

    public string DeviceId => GetCustomData(DEVICE_ID_KEY);
    public string UserId => GetCustomData(USER_ID_KEY);

    [JsonProperty] private readonly Dictionary<string, string> customData = new Dictionary<string, string>();

    /// <summary>
    /// Leaves the name and stamps at their defaults. FromBinary(0) gives DateTime.MinValue, so this
    /// metadata counts as older than any stamped cloud save.
    /// </summary>
    public GameSaveMetadata(string deviceId)
    {
        customData[DEVICE_ID_KEY] = deviceId;
    }

    [JsonConstructor]
    public GameSaveMetadata(string name, long creationTimeMillis, long updatedtimeMillis, Dictionary<string, string> customData)
    {
        this.name = name;
        this.creationTimeMillis = creationTimeMillis;
        this.updatedtimeMillis = updatedtimeMillis;

        // A null dictionary from JSON becomes an empty one, so lookups never meet null.
        this.customData = customData ?? new Dictionary<string, string>();
    }

    public void SetDeviceId(string deviceId)
    {
        customData[DEVICE_ID_KEY] = deviceId;
    }

    public bool TryGetCustomData(string key, out string value)
    {
        return customData.TryGetValue(key, out value);
    }

    private string GetCustomData(string key)
    {
        TryGetCustomData(key, out string output);
        // A missing key reads as an empty string, never null.
        return output ?? "";
    }

    public bool ConflictsWithCloud(GameSaveMetadata cloud)
    {
        Debug.Log($"IsOlderThan {this.IsOlderThanCloud(cloud)} DeviceChanged {this.CloudDeviceChanged(cloud)}");

        Debug.Log($"localtime: {this.UpdatedTimeUtc} cloudTime: {cloud?.UpdatedTimeUtc}");
        // Null cloud metadata makes both tests return false, so it never counts as a conflict.
        return IsOlderThanCloud(cloud) || CloudDeviceChanged(cloud);
    }

    public bool IsOlderThanCloud(GameSaveMetadata cloud)
    {
        if (cloud == null || cloud == null)
        {
            return false;
        }
        if (UpdatedTimeUtc < cloud.UpdatedTimeUtc)
        {
            return true;
        }
        return false;
    }

    public bool CloudDeviceChanged(GameSaveMetadata cloud)
    {
        if (cloud == null || cloud == null)
        {
            return false;
        }
        // Example: local id A against cloud id B gives true. A cloud copy without the key has a
        // null id, which also differs. Local metadata with no device id logs an error and reports
        // no change.
        if (this.TryGetCustomData(DEVICE_ID_KEY, out string deviceId))
        {
            cloud.TryGetCustomData(DEVICE_ID_KEY, out string cloudDeviceId);
            if (deviceId != cloudDeviceId)
            {
                return true;
            }
            return false;
        }
        Debug.LogError("Device metadata missing!");
        return false;
    }
}
