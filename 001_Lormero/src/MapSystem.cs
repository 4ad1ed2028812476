/// <summary>
/// Three callbacks each taking a MapId, where Invalid is -1 and maps run 0 to 4.
/// </summary>
public delegate void MapChangeRequestHandler(MapId newMap);

public delegate void PrestigeAppliedHandler(MapId newMap);

public delegate void UnlockableMapPrestigeClickHandler(MapId mapId);

public enum MapId
{
	Invalid = -1,
	Map0,
	Map1,
	Map2,
	Map3,
	Map4,
}
