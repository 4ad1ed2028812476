/*
 * Holds a map's runtime entities: attractions, timed generators, the entrance, guest spawn
 * positions, the extra-guest spawn range and exits. Both constructors lead to the same state
 * shape.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapEntities
{
    public IReadOnlyList<IMapAttractionModel> Attractions { get; private set; }
    public IReadOnlyList<TimedGeneratorModel> TimedGenerators { get; private set; }
    public IMapEntranceModel Entrance { get; private set; }
    public IReadOnlyList<Vector3> GuestSpawnPositions { get; private set; }
    public Range<Vector3> ExtraGuestsSpawnRange { get; private set; }
    public IReadOnlyList<MapExitModel> MapExits { get; private set; }

    /// <summary>
    /// Leaves every reference property null until SetEntities is called.
    /// </summary>
    public MapEntities() { }

    public MapEntities(IReadOnlyList<IMapAttractionModel> attractions, IReadOnlyList<TimedGeneratorModel> timedGenerators, IMapEntranceModel entrance, IReadOnlyList<Vector3> guestSpawnPositions, Range<Vector3> extraGuestsSpawnRange, IReadOnlyList<MapExitModel> mapExits)
    {
        SetEntities(attractions, timedGenerators, entrance, guestSpawnPositions, extraGuestsSpawnRange, mapExits);
    }

    /// <summary>
    /// Replaces all six values at once and stores the given lists as passed rather than building
    /// new ones.
    /// </summary>
    public void SetEntities(IReadOnlyList<IMapAttractionModel> attractions, IReadOnlyList<TimedGeneratorModel> timedGenerators, IMapEntranceModel entrance, IReadOnlyList<Vector3> guestSpawnPositions, Range<Vector3> extraGuestsSpawnRange, IReadOnlyList<MapExitModel> mapExits)
    {
        Attractions = attractions;
        Entrance = entrance;
        TimedGenerators = timedGenerators;
        GuestSpawnPositions = guestSpawnPositions;
        ExtraGuestsSpawnRange = extraGuestsSpawnRange;
        MapExits = mapExits;
    }
}
