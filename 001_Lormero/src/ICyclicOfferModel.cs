/*
 * Cyclic offer lifecycle: initialize, interact, accept or decline, with availability, interaction,
 * end and disposal events.
 */
using System;

public interface ICyclicOfferModel
{
    event Action OnDisposed;
    event Action OnOfferAvailable;
    event Action OnInteract;
    event Action OnOfferEnd;

    void Initialize();
    void Interact();
    void AcceptOffer();
    void DeclineOffer();
}
