/*
 * Serves the in-app purchase entries from Value through IIAPSettings, using Instance.
 */
using System.Collections.Generic;
using Lormero.RemoteConfig;

public class RemoteIAPSettings : RemoteConfigSettings<IAPSettings>, IIAPSettings
{
    public static RemoteIAPSettings Instance { get; } = new RemoteIAPSettings();

    public IReadOnlyList<IAPData> IAPs => Value.IAPs;
}
