/*
 * Holds every map's balance keyed by map id, built from the settings' balance data.
 * GenerateAndCacheBalance must run before any lookup: it builds the maps, precomputes their tables
 * and subscribes to settings updates, which refresh existing maps in place, add new ones, recache,
 * then raise events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lormero;
using UnityEngine;

public class GameBalance : IGameBalance
{
    public event Action OnBalanceUpdated;

    public IReadOnlyDictionary<MapId, IMapBalance> Maps => mapBalance;

    private Dictionary<MapId, IMapBalance> mapBalance;
    private readonly IGameBalanceSettings settings;

    public GameBalance(IGameBalanceSettings settings)
    {
        this.settings = settings;
    }

    public void GenerateAndCacheBalance()
    {
        GenerateBalance();
        CacheBalance();

        settings.OnUpdate += RefreshBalance;
    }

    public bool TryGetMap(MapId id, out IMapBalance map)
    {
        return Maps.TryGetValue(id, out map);
    }

    public IMapBalance GetMap(MapId id)
    {
        return Maps[id];
    }

    public IWorkstationBalanceModel GetWorkstationBalance(MapId map, WorkstationId workstation)
    {
        return GetMap(map).GetWorkstationBalance(workstation);
    }

    public MapId GetNextMap(MapId id)
    {
        if (id == MapId.Invalid)
        {
            return MapId.Invalid;
        }

        // Returns the first map, in dictionary enumeration order, whose id is greater than the
        // given one, or Invalid when none is.
        var result = Maps.Values.FirstOrDefault(x => x.Id > id);
        return result != null ? result.Id : MapId.Invalid;
    }

    public MapId GetFirstMap()
    {
        return Maps.Values.First().Id;
    }

    private void GenerateBalance()
    {
        var balance = settings.GameBalanceData;
        var count = balance.Maps.Length;
        var dictionary = new Dictionary<MapId, IMapBalance>(count);
        for (var i = 0; i < count; i++)
        {
            // Each map records the id of the map before it in the data as its previous map; the
            // first gets Invalid.
            dictionary.Add(balance.Maps[i].Id, new MapBalance(balance.Maps[i], i > 0 ? balance.Maps[i - 1].Id : MapId.Invalid));
        }

        mapBalance = dictionary;
    }

    private void CacheBalance()
    {
        Parallel.ForEach(Maps.Values, map =>
        {
            map.CacheBalance();
            return;
        });
    }

    private void RefreshBalance()
    {
        var remoteBalance = settings.GameBalanceData;

        foreach (MapBalance map in Maps.Values)
        {
            // Every existing map must still be in the new data, since First throws otherwise.
            map.RefreshBalance(remoteBalance.Maps.First(x => x.Id == map.Id));
        }

        var newMaps = remoteBalance.Maps.Where(x => !Maps.ContainsKey(x.Id));
        foreach (var map in newMaps)
        {
            // Maps added on refresh take their own id minus one as the previous map.
            mapBalance.Add(map.Id, new MapBalance(map, map.Id - 1));
        }

        // Events fire only after recaching, each map first and this object last, so listeners read
        // the new tables.
        CacheBalance();

        foreach (var map in Maps.Values)
        {
            ((MapBalance)map).RaiseBalanceUpdated();
        }

        OnBalanceUpdated?.Invoke();
    }
}
