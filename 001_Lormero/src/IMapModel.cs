/*
 * Read-only view of one map, giving its id, entities, modifiers, entrance and attractions.
 */
using System.Collections.Generic;

public interface IMapModel {
    MapEntities MapEntities { get; }
    MapId MapId { get; }
    IMapModifiers Modifiers { get; }
    IMapEntranceModel Entrance { get; }
    IReadOnlyList<IMapAttractionModel> Attractions { get; }
}
