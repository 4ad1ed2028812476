/*
 * Review settings giving the maximum number of review asks, with an update event.
 */
using System;

public interface IReviewSettings {
    event Action OnUpdate;

    int MaximumAskForReviewTimes { get; }
}
