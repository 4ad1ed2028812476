/// <summary>
/// User picture given by a URI and cache key or by a preset id, with silhouette and preset flags.
/// </summary>
public interface IUserPicture {
    string Uri { get; }
    string CacheKey { get; }
    bool IsSilhouette { get; }
    bool IsPreset { get; }
    string PresetId { get; }
}
