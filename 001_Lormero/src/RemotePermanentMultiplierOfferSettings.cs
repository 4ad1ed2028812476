/*
 * Gives how many dismissals come before the soft currency offer shows, read from Value through
 * Instance.
 */
using Lormero.RemoteConfig;

public class RemotePermanentMultiplierOfferSettings : RemoteConfigSettings<PermanentMultiplierOfferSettings>, IPermanentMultiplierOfferSettings
{
    public static RemotePermanentMultiplierOfferSettings Instance { get; } = new RemotePermanentMultiplierOfferSettings();

    public int SoftCurrencyOfferDismissToShow => Value.SoftCurrencyOfferDismissToShow;
}
