/*
 * Offer settings giving the number of soft currency offer dismissals needed to show it, with an
 * update event.
 */
using System;

public interface IPermanentMultiplierOfferSettings {
    event Action OnUpdate;

    int SoftCurrencyOfferDismissToShow { get; }
}
