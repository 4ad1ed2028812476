/// <summary>
/// The connection state on the native auth api (social services).
/// </summary>
public enum AuthState
{
    /// <summary>
    /// Disconnected is 0, so a freshly created value reads as disconnected.
    /// </summary>
    Disconnected,
    Connecting,
    Connected
}
