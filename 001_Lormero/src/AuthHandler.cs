/// <summary>
/// The user's sign-in with the device platform (Google Play Games / Game Center).
/// </summary>
public class AuthHandler
{
    public PlatformAuth PlatformAuth { get; } = new PlatformAuth();
}
