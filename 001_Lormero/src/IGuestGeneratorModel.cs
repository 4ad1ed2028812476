/*
 * Disposable guest generator exposing its guests: TrySpawnGuest returns the guest through an out
 * parameter with a bool result, while SpawnExpressGuest returns one directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IGuestGeneratorModel: IGuestRate, IDisposable
{
    event Action OnDisposed;
    event Action<IGuestModel> OnGuestGenerated;
    IReadOnlyCollection<IGuestModel> Guests { get; }
    bool TrySpawnGuest(GuestInitializeState state, Vector3 position, out IGuestModel guest);
    IGuestModel SpawnExpressGuest(GuestInitializeState state, Vector3 position);
}
