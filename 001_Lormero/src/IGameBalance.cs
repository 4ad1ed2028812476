/*
 * Game balance keyed by map id, with lookup by map or workstation, first and next map navigation,
 * and cached generation. TryGetMap reports lookup success through its bool result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IGameBalance
{
    event Action OnBalanceUpdated;
    IReadOnlyDictionary<MapId, IMapBalance> Maps { get; }
    
    bool TryGetMap(MapId id, out IMapBalance map);
    IMapBalance GetMap(MapId id);
    void GenerateAndCacheBalance();
    IWorkstationBalanceModel GetWorkstationBalance(MapId map, WorkstationId workstation);
    MapId GetNextMap(MapId id);
    MapId GetFirstMap();
}
