/*
 * Per-map ScriptableObject of presentation assets: colors, preview image, icon, color and camera
 * databases. It is loaded from Resources and cached for the app's lifetime in a static dictionary
 * keyed by map.
 */
using System.Collections.Generic;

using UnityEngine;

public class MapSettings : ScriptableObject, IMapSettings
{
    public WorkstationIconDatabase WorkstationIcons => workstationIcons;

    public AttractionColorDatabase AttractionColors => attractionColors;

    public CameraPositionDatabase CameraPositions => cameraPositions;

    public MapId MapId { get; private set; }

    public Color MapTitleColor => mapTitleColor;

    public Sprite MapFullscreenPreviewImage => mapFullscreenPreviewImage;

    private static readonly Dictionary<MapId, MapSettings> loadedSettings = new Dictionary<MapId, MapSettings>(1);

    [SerializeField]
    private Color mapTitleColor;

    [SerializeField]
    private Sprite mapFullscreenPreviewImage;

    [SerializeField]
    private WorkstationIconDatabase workstationIcons;

    [SerializeField]
    private AttractionColorDatabase attractionColors;

    [SerializeField]
    private CameraPositionDatabase cameraPositions;

    /// <summary>
    /// A cached entry is returned as is. Otherwise the asset at Databases/Maps/{mapId}/MapSettings
    /// is loaded, tagged with mapId because that property is not serialized, and cached, so
    /// Resources is touched once per map.
    /// </summary>
    public static MapSettings Load(MapId mapId)
    {
        if (loadedSettings.TryGetValue(mapId, out MapSettings settings)) return settings;

        settings = Resources.Load<MapSettings>($"Databases/Maps/{mapId}/MapSettings");
        settings.MapId = mapId;
        loadedSettings.Add(mapId, settings);
        return settings;
    }
}
