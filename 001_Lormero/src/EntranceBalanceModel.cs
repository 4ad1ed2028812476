/*
 * Serves the entrance's per-level queue and round-time values and costs from replaceable balance
 * data; UpdateData swaps the data, recounts the max levels and raises OnBalanceUpdated.
 */
using System;
using System.Linq;
using Lormero;
using UnityEngine;

public class EntranceBalanceModel : IEntranceBalanceModel
{
    public event Action OnBalanceUpdated;

    public WorkstationId Id => WorkstationId.Entrance;
    public float Production => data.Production;
    public int MaxQueueLevel { get; private set; }
    public int MaxRoundTimeLevel { get; private set; }

    private EntranceBalanceData data;

    public EntranceBalanceModel(EntranceBalanceData data)
    {
        UpdateData(data);
    }

    public void UpdateData(EntranceBalanceData data)
    {
        this.data = data;

        // Max levels count the rows with nonzero values, so rows with zero queue size or loop time
        // don't count as upgrade levels.
        MaxQueueLevel = data.LevelBalances.Count(x => x.QueueSize != 0);
        MaxRoundTimeLevel = data.LevelBalances.Count(x => x.LoopTime != 0);
        OnBalanceUpdated?.Invoke();
    }

    /// <summary>
    /// Level is 1-based and clamped to the last row: with 5 rows, level 1 reads row 0 and level 9
    /// reads row 4.
    /// </summary>
    public int GetQueueSize(int level)
    {
        return data.LevelBalances[Mathf.Min(level - 1, data.LevelBalances.Length - 1)].QueueSize;
    }

    public Number GetQueueUpgradeCost(int level)
    {
        return data.LevelBalances[Mathf.Min(level - 1, data.LevelBalances.Length - 1)].QueueCost;
    }

    public float GetRoundTime(int level)
    {
        return data.LevelBalances[Mathf.Min(level - 1, data.LevelBalances.Length - 1)].LoopTime;
    }

    public Number GetRoundTimeUpgradeCost(int level)
    {
        return data.LevelBalances[Mathf.Min(level - 1, data.LevelBalances.Length - 1)].LoopTimeCost;
    }
}
