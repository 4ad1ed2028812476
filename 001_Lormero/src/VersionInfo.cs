using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The build's cloud build manifest; with no manifest bundled every field is empty.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class VersionInfo
{
    [JsonProperty("buildNumber")]
    public string BuildNumber { get; private set; }

    public static VersionInfo LoadVersionInfo()
    {
        var manifest = Resources.Load<TextAsset>("UnityCloudBuildManifest");
        return manifest == null ? new VersionInfo() : JsonConvert.DeserializeObject<VersionInfo>(manifest.text);
    }
}
