/*
 * Gives the offer badge display duration from Value, using Instance.
 */
using Lormero.RemoteConfig;

public class RemoteOfferBadgeSettings : RemoteConfigSettings<OfferBadgeSettings>, IOfferBadgeSettings
{
    public static RemoteOfferBadgeSettings Instance { get; } = new RemoteOfferBadgeSettings();

    public float DisplayDuration => Value.DisplayDuration;
}
