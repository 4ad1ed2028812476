/*
 * Maps workstation ids to localized title and description text per map, and to UI interest points.
 * Localized text objects are created on first request and kept in two shared static per-map
 * dictionaries, so later calls reuse them.
 */
using System;
using System.Collections.Generic;

public static class WorkstationIdExtensions
{
    public static Dictionary<MapId, Dictionary<WorkstationId, StaticLocalizedText>> Titles = new Dictionary<MapId, Dictionary<WorkstationId, StaticLocalizedText>>(4);

    public static Dictionary<MapId, Dictionary<WorkstationId, StaticLocalizedText>> Descriptions = new Dictionary<MapId, Dictionary<WorkstationId, StaticLocalizedText>>(4);

    /// <summary>
    /// Keys use the enums' integer values: map 2 and workstation 3 give
    /// Main/map_2_stadium_3_description.
    /// </summary>
    public static string ToDescriptionString(this WorkstationId id, MapId mapId)
    {
        if (!Descriptions.TryGetValue(mapId, out var map))
        {
            map = new Dictionary<WorkstationId, StaticLocalizedText>(5);
            Descriptions.Add(mapId, map);
        }

        if (!map.TryGetValue(id, out var value))
        {
            value = new StaticLocalizedText($"Main/map_{(int)mapId}_stadium_{(int)id}_description");
            map.Add(id, value);
        }

        // Reads the cached object's Value on each call instead of storing a string.
        return value.Value;
    }

    public static string ToLocalizedString(this WorkstationId id, MapId mapId)
    {
        if (!Titles.TryGetValue(mapId, out var map))
        {
            map = new Dictionary<WorkstationId, StaticLocalizedText>(5);
            Titles.Add(mapId, map);
        }

        if (!map.TryGetValue(id, out var value))
        {
            // Same lazy scheme as descriptions, with the _title key suffix.
            value = new StaticLocalizedText($"Main/map_{(int)mapId}_stadium_{(int)id}_title");
            map.Add(id, value);
        }

        return value.Value;
    }

    public static InterestPoint ToInterestPoint(this WorkstationId id)
    {
        // Only the entrance and the five numbered workstations have an interest point; any other
        // id throws ArgumentException.
        switch (id)
        {
            case WorkstationId.Entrance:
                return InterestPoint.EntranceUI;
            case WorkstationId.Workstation1:
                return InterestPoint.Workstation1UI;
            case WorkstationId.Workstation2:
                return InterestPoint.Workstation2UI;
            case WorkstationId.Workstation3:
                return InterestPoint.Workstation3UI;
            case WorkstationId.Workstation4:
                return InterestPoint.Workstation4UI;
            case WorkstationId.Workstation5:
                return InterestPoint.Workstation5UI;
            default:
                throw new ArgumentException("Invalid workstation id.");
        }
    }
}
