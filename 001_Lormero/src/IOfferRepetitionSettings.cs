using System;

/// <summary>
/// Settings listing offer repetition data entries, with an update event.
/// </summary>
public interface IOfferRepetitionSettings {
    event Action OnUpdate;

    OfferRepetitionData[] OfferRepetitions { get; }
}
