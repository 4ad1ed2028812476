/*
 * Positioned entity with Interact and SetPosition calls, an interaction event, and disposal
 * through both IDisposable and IDisposableEvent.
 */
using System;
using UnityEngine;

public interface IInteractableEntity : IDisposableEvent, IDisposable {
    event EntityInteractionHandler OnInteraction;

    Vector3 Position { get; }

    void Interact();
    void SetPosition(Vector3 position);
}
