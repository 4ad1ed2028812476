/*
 * Offer badge settings exposing a display duration and an update event.
 */
using System;

public interface IOfferBadgeSettings {
    event Action OnUpdate;

    float DisplayDuration { get; }
}
