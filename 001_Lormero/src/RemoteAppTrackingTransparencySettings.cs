/*
 * Gives the tracking-transparency popup flag and its timing from Value through
 * IAppTrackingTransparencySettings, using the shared Instance.
 */
using Lormero.RemoteConfig;

public class RemoteAppTrackingTransparencySettings : RemoteConfigSettings<AppTrackingTransparencySettings>, IAppTrackingTransparencySettings
{
    public static RemoteAppTrackingTransparencySettings Instance { get; } = new RemoteAppTrackingTransparencySettings();

    public bool ShowPopup => Value.ShowPopup;
    public AppTrackingTransparencyTime Time => Value.Time;
}
