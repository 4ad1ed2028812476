/*
 * Timed generator settings covering the chance to reload, a cooldown range and a reward amount
 * range, with an update event.
 */
using System;

public interface ITimedGeneratorSettings {
    event Action OnUpdate;

    float ChanceToReloadInteractable { get; }
    float CooldownMin { get; }
    float CooldownMax { get; }
    int AmountToRewardMin { get; }
    int AmountToRewardMax { get; }
}
