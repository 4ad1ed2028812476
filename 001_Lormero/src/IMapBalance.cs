/*
 * Balance data for one map, covering game settings, entrance and workstation balances, map cost
 * and the attractions needed to unlock. It also offers a lookup by workstation id, a cache call
 * and an update event.
 */
using System;
using System.Collections.Generic;

public interface IMapBalance {
    MapId Id { get; }

    GeneralGameSettingsData GameSettings { get; }

    IEntranceBalanceModel Entrance { get; }

    IReadOnlyList<IWorkstationBalanceModel> Workstations { get; }

    CurrencyInfo MapCost { get; }

    int AttractionsToUnlock { get; }

    event Action OnBalanceUpdated;

    IWorkstationBalanceModel GetWorkstationBalance(WorkstationId id);

    void CacheBalance();
}
