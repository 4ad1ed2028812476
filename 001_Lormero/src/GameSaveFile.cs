using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class GameSaveFile
{
    [JsonProperty]
    public GameSaveModel Model { get; private set; }
    [JsonProperty]
    public GameSaveMetadata Metadata { get; private set; }

    // Required by Json.NET
    public GameSaveFile()
    {
        // Metadata stays null unless the JSON supplies it, so such a file always conflicts with
        // the cloud.
        Model = new GameSaveModel();
    }

    public GameSaveFile(GameSaveModel model) : this(model, null)
    {
    }

    public GameSaveFile(GameSaveModel model, GameSaveMetadata metadata)
    {
        Model = model;
        Metadata = metadata;
    }

    public void SetMigratedModel(GameSaveModel migratedModel)
    {
        this.Model = migratedModel;
    }

    public void SetMetadata(GameSaveMetadata metadata)
    {
        this.Metadata = metadata;
    }

    public bool ConflictsWithCloud(GameSaveFile cloud)
    {
        // Without local metadata the sync state is unknown, so it counts as a conflict.
        if(this.Metadata == null)
            return true;

        return this.Metadata.ConflictsWithCloud(cloud?.Metadata);
    }

    /// Formating used to reduce save file size
    public string ToJson(Formatting formatting = Formatting.None)
    {
        return JsonConvert.SerializeObject(this, formatting);
    }

    /// <summary>
    /// This method clones a game save file to a new game save file. 
    /// This method is needed to prevent a save game from being modified outside the media implementation and therefore unsyncing the file.
    /// </summary>
    public GameSaveFile Clone()
    {
        // Only Model and Metadata are opted in, so the copy carries just those.
        return JsonConvert.DeserializeObject<GameSaveFile>(ToJson());
    }
}
