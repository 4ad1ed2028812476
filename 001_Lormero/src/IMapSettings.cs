/// <summary>
/// Per-map settings that tie a map id to icon, color and camera position databases.
/// </summary>
public interface IMapSettings {
    MapId MapId { get; }
    WorkstationIconDatabase WorkstationIcons { get; }
    AttractionColorDatabase AttractionColors { get; }
    CameraPositionDatabase CameraPositions { get; }
}
