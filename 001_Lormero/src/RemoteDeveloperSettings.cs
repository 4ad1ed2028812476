using Lormero.RemoteConfig;

public class RemoteDeveloperSettings : RemoteConfigSettings<string[]>, IDeveloperSettings
{
    public static RemoteDeveloperSettings Instance { get; } = new RemoteDeveloperSettings();

    /// <summary>
    /// The value is a plain string array read under the "DeveloperIds" key, and DeveloperIds
    /// returns it unchanged.
    /// </summary>
    private RemoteDeveloperSettings() : base(new RemoteValue<string[]>("DeveloperIds"))
    {
    }

    public string[] DeveloperIds => Value;
}
