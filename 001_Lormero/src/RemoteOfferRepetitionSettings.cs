/*
 * Serves the offer repetition entries as an array from Value, using Instance.
 */
using Lormero.RemoteConfig;

public class RemoteOfferRepetitionSettings : RemoteConfigSettings<OfferRepetitionSettings>, IOfferRepetitionSettings
{
    public static RemoteOfferRepetitionSettings Instance { get; } = new RemoteOfferRepetitionSettings();

    public OfferRepetitionData[] OfferRepetitions => Value.OfferRepetitions;
}
