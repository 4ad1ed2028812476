/*
 * Holds one map's balance: entrance and workstation models built from the map data, the
 * soft-currency map cost and general settings. RefreshBalance updates these in place, keeping the
 * same model objects, but does not recache; CacheBalance and RaiseBalanceUpdated are separate
 * calls so events can follow recaching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero;
using UnityEngine;

public class MapBalance : IMapBalance
{
    public event Action OnBalanceUpdated;

    public MapId Id { get; private set; }
    public CurrencyInfo MapCost { get; private set; }
    public GeneralGameSettingsData GameSettings { get; private set; }
    public IEntranceBalanceModel Entrance { get; private set; }
    public IReadOnlyList<IWorkstationBalanceModel> Workstations { get; private set; }
    public int AttractionsToUnlock { get; private set; }

    public MapBalance(MapBalanceData data, MapId previousMap)
    {
        Id = data.Id;
        Entrance = new EntranceBalanceModel(data.EntranceBalance);
        Workstations = data.WorkstationBalances.Select(x => new WorkstationBalanceModel(x)).ToArray();
        // The previous map id is the CurrencyInfo's third argument, read back as SourceWalletId
        // when refreshing.
        MapCost = new CurrencyInfo(data.MapCost, CurrencyType.Soft, previousMap);
        GameSettings = data.GeneralSettings;
        AttractionsToUnlock = data.AttractionsToUnlock;
    }

    public void CacheBalance()
    {
        foreach (var item in Workstations)
        {
            // A failing workstation is logged and skipped so the rest still get cached.
            try
            {
                item.CacheBalance();
            }
            catch (Exception ex)
            {
                Debug.LogError($"Fail to create balance. {ex}");
                Debug.LogException(ex);
            }
        }
    }

    public IWorkstationBalanceModel GetWorkstationBalance(WorkstationId id)
    {
        // First throws when the map has no workstation with this id.
        return Workstations.First(x => x.Id == id);
    }

    public void RefreshBalance(MapBalanceData data)
    {
        GameSettings = data.GeneralSettings;
        MapCost = new CurrencyInfo(data.MapCost, CurrencyType.Soft, MapCost.SourceWalletId);
        Entrance.UpdateData(data.EntranceBalance);
        AttractionsToUnlock = data.AttractionsToUnlock;

        foreach (var workstationData in data.WorkstationBalances)
        {
            // A workstation in the new data but not in this map makes First throw; ones missing
            // from the data keep their old values.
            var current = Workstations.First(x => x.Id == workstationData.Id);
            current.UpdateData(workstationData);
        }
    }

    public void RaiseBalanceUpdated()
    {
        OnBalanceUpdated?.Invoke();
    }
}
