/*
 * Settings for the app tracking transparency popup: whether it shows and when, with an update
 * event.
 */
using System;

public interface IAppTrackingTransparencySettings
{
    event Action OnUpdate;
    bool ShowPopup { get; }
    AppTrackingTransparencyTime Time { get; }
}
