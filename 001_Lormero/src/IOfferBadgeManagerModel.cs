/*
 * Disposable badge manager with an availability flag, a change event and a priority lookup per
 * badge id.
 */
using System;

public interface IOfferBadgeManagerModel : IDisposable {
    event Action OnBadgeChange;

    bool IsAvailable { get; }

    int GetBadgePriority(OfferBadgeId id);
}
