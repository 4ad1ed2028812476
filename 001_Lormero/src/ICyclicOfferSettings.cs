/*
 * Cyclic offer timing settings: starting, dismiss and accept cooldowns and auto-dismiss.
 */
using System;

public interface ICyclicOfferSettings
{
    event Action OnUpdate;
    float StartingCooldown { get; }
    float AutoDismiss { get; }
    float DismissCooldown { get; }
    float AcceptCooldown { get; }
}
