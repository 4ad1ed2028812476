/*
 * Settings providing game balance data with an update event.
 */
using System;

public interface IGameBalanceSettings
{
    event Action OnUpdate;
    GameBalanceData GameBalanceData { get; }
}
