using System.Collections.Generic;
using UnityEngine;

public class MapVisualData
{
    /// <summary>
    /// One static text shared by every instance.
    /// </summary>
    private static readonly StaticLocalizedText lockedDescriptionText =
        new StaticLocalizedText("Discover more cities to unlock!");

    public readonly IMapBalance Map;
    private readonly MapIconDatabaseEntry databaseEntry;

    public MapId Id => Map.Id;
    public string MapName => Id.ToLocalizedString();
    public string MapDescription => Id.ToDescriptionString();
    public string LockedDescription => lockedDescriptionText.Value;
    public Sprite MapIcon => databaseEntry.Icon;
    /// <summary>
    /// Calls MapSettings.Load on every access; TitleColor does the same.
    /// </summary>
    public Sprite MapFullscreenPreviewImage => MapSettings.Load(Id).MapFullscreenPreviewImage;
    public Color TitleColor => MapSettings.Load(Id).MapTitleColor;

    public CurrencyInfo UnlockCost => Map.MapCost;

    /// <summary>
    /// Counts the map's workstations.
    /// </summary>
    public int TotalAttractions => Map.Workstations.Count;
    public int AttractionsToUnlock => Map.AttractionsToUnlock;

    public IReadOnlyList<IWorkstationBalanceModel> Workstations => Map.Workstations;


    public MapVisualData(IMapBalance map)
    {
        Map = map;
        databaseEntry = ResourcesDatabase<MapIconDatabase>.Instance.GetById(Id);
    }
}
