/*
 * Root of the saved game, serialized with Json.NET. It holds identity and creation time, version,
 * player, analytics and session data, one GameContextData per map, and the list of app versions
 * the save has been stamped with. LoadedVersion is captured right after deserialization, before
 * migration rewrites Version.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class GameSaveModel
{
    /// <summary>
    /// A new GUID in "N" format, 32 hex digits without hyphens.
    /// </summary>
    [JsonProperty]
    public readonly string Id = Guid.NewGuid().ToString("N");

    [JsonProperty]
    public readonly long CreatedAt = DateTime.UtcNow.ToBinary();

    [JsonProperty]
    public SemanticVersion Version { get; set; }

    [JsonProperty]
    public readonly PlayerData PlayerModel = new PlayerData();

    [JsonProperty]
    public readonly AnalyticsData AnalyticsModel = new AnalyticsData();

    [JsonProperty]
    public readonly GameSessionData GameSessionData = new GameSessionData();

    [JsonProperty("GameContextModels")]
    public readonly Dictionary<MapId, GameContextData> GameContextsData = new Dictionary<MapId, GameContextData>();

    [JsonProperty]
    private readonly List<SemanticVersion> versionHistory = new List<SemanticVersion>();

    public IReadOnlyList<SemanticVersion> VersionHistory => versionHistory;

    public SemanticVersion LoadedVersion { get; private set; }

    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
        LoadedVersion = Version;
    }

    /// <summary>
    /// Replaces any existing context for mapId and returns the new one.
    /// </summary>
    public GameContextData CreateGameContextModel(MapId mapId, IReadOnlyList<WorkstationId> workstationIds)
    {
        return GameContextsData[mapId] = new GameContextData(mapId, workstationIds);
    }

    /// <summary>
    /// Returns null when no context exists for the id.
    /// </summary>
    public GameContextData GetGameContextModel(MapId id)
    {
        GameContextsData.TryGetValue(id, out var model);
        return model;
    }

    /// <summary>
    /// Appends the running app version only if the list does not already contain it.
    /// </summary>
    public void UpdateVersionHistory()
    {
        if (!versionHistory.Contains(ApplicationSession.Version)) versionHistory.Add(ApplicationSession.Version);
    }

    public string ToJson(Formatting formatting = Formatting.None)
    {
        return JsonConvert.SerializeObject(this, formatting);
    }
}
