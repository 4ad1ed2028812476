/*
 * Entrance balance for one workstation: production, level caps, and per-level queue size, round
 * time and upgrade costs, replaced through UpdateData with an update event.
 */
using Lormero;
using System;

public interface IEntranceBalanceModel
{
    event Action OnBalanceUpdated;
    WorkstationId Id { get; }
    float Production { get; }
    int MaxQueueLevel { get; }
    int MaxRoundTimeLevel { get; }
    void UpdateData(EntranceBalanceData data);
    int GetQueueSize(int level);
    Number GetQueueUpgradeCost(int level);
    float GetRoundTime(int level);
    Number GetRoundTimeUpgradeCost(int level);
}
