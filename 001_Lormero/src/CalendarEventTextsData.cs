/*
 * Describes the text pools as a JSON tree: maps contain workstations, and each workstation
 * contains candidate titles and descriptions. CalendarEventDataFactory walks it by MapId, then by
 * WorkstationId, and picks one title and one description at random.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class CalendarEventTextsData
{
    #region Exposed Fields

    [JsonProperty]
    public readonly CalendarMapTexts[] Maps;

    #endregion

    #region Constructor

    [JsonConstructor]
    public CalendarEventTextsData(CalendarMapTexts[] maps)
    {
        Maps = maps;
    }

    #endregion
}

[JsonObject(MemberSerialization.OptIn)]
public class CalendarMapTexts
{
    #region Exposed Fields

    [JsonProperty]
    public readonly MapId MapId;

    [JsonProperty]
    public readonly CalendarWorkstationTexts[] Workstations;

    #endregion

    #region Constructor

    [JsonConstructor]
    public CalendarMapTexts(MapId mapId, CalendarWorkstationTexts[] workstations)
    {
        MapId = mapId;
        Workstations = workstations;
    }

    #endregion
}

[JsonObject(MemberSerialization.OptIn)]
public class CalendarWorkstationTexts
{
    #region Exposed Fields

    [JsonProperty]
    public readonly WorkstationId WorkstationId;

    [JsonProperty]
    public readonly string[] Titles;

    [JsonProperty]
    public readonly string[] Descriptions;

    #endregion

    #region Constructor

    [JsonConstructor]
    public CalendarWorkstationTexts(WorkstationId workstationId, string[] titles, string[] descriptions)
    {
        WorkstationId = workstationId;
        Titles = titles;
        Descriptions = descriptions;
    }

    #endregion
}
