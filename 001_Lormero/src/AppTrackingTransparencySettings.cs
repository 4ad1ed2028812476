/*
 * Immutable tracking-transparency settings: whether to show the popup and when. Opt-in
 * serialization means Newtonsoft.Json writes only the two JsonProperty members.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
public class AppTrackingTransparencySettings : IAppTrackingTransparencySettings, IEquatable<AppTrackingTransparencySettings>
{
    /// <summary>
    /// Handlers are dropped and never raised, because the get-only properties cannot change after
    /// construction.
    /// </summary>
    public event Action OnUpdate
    {
        add { }
        remove { }
    }

    [JsonProperty]
    public bool ShowPopup { get; }
    [JsonProperty]
    public AppTrackingTransparencyTime Time { get; }

    public AppTrackingTransparencySettings(bool showPopup, AppTrackingTransparencyTime time)
    {
        ShowPopup = showPopup;
        Time = time;
    }

    public bool Equals(AppTrackingTransparencySettings other)
    {
        // Two instances are equal when both values match; null gives false.
        return other != null && ShowPopup == other.ShowPopup && Time == other.Time;
    }
}
