/*
 * Runs one transport visit as a chain of events. The constructor sets the disembark points and
 * calls Enter. Arrival makes the model spawn guests, and OnSpawnComplete makes the view leave.
 * OnLeft disposes the controller. Dispose despawns the view, disposes the model, clears both
 * references and raises OnDisposed, so an owner can drop this instance.
 */
using System;
using UnityEngine;

/// <summary>
/// Controller related to the transport stuff. It spawn the model, play the animation of the view, and when completed will despawn the view.
/// </summary>
public class GuestsTransportController : IDisposable
{
    /// <summary>
    /// Raised last in Dispose, with this controller as the argument.
    /// </summary>
    public event Action<GuestsTransportController> OnDisposed;

    private GuestsTransportView view;
    private GuestsTransportModel model;
    private readonly ISoundEffectsModel soundEffects;
    
    public GuestsTransportController(GuestsTransportView view, GuestsTransportModel model, Range<Vector3> disembarkRange, ISoundEffectsModel soundEffects)
    {
        this.view = view;
        this.model = model;
        this.soundEffects = soundEffects;

        // Set before Enter, so the points are in place by the time arrival triggers SpawnGuests.
        model.SetDisembarkPoints(disembarkRange.Min, disembarkRange.Max);
        AddListeners();
        view.Enter();
    }

    private void AddListeners()
    {
        model.OnSpawnComplete += OnSpawnComplete;
        view.OnArrive += OnViewArrive;
        view.OnLeft += OnViewLeft;
        view.OnPlayBusSound += OnPlayBusSound;
    }

    private void OnPlayBusSound(AudioSource audioSource)
    {
        soundEffects.PlayBus(audioSource);
    }

    private void OnViewArrive()
    {
        model.SpawnGuests();
    }

    private void OnViewLeft()
    {
        //View has been left and the model must be disposed.
        Dispose();
    }

    private void OnSpawnComplete()
    {
        view.Leave();
    }

    private void RemoveListeners()
    {
        model.OnSpawnComplete -= OnSpawnComplete;
        // The view is null once Dispose has cleared it.
        if (view != null)
        {
            view.OnArrive -= OnViewArrive;
            view.OnLeft -= OnViewLeft;
            view.OnPlayBusSound -= OnPlayBusSound;
        }
    }

    public void Dispose()
    {
        RemoveListeners();

        // The view is despawned before the model is disposed and both references are cleared.
        if (view != null)
            view.Despawn();

        model.Dispose();

        view = null;
        model = null;

        OnDisposed?.Invoke(this);
    }
}
