/*
 * Supplies a guest interaction destination, its path, and paths computed to any given position.
 */
using UnityEngine;

public interface IInteractableDestinationProvider {
    IGuestInteractable Destination { get; }
    GuestPath DestinationPath { get; }

    GuestPath GetPathTo(Vector3 destination);
}
