using Lormero.RemoteConfig;

public class RemoteReviewSettings : RemoteConfigSettings<int>, IReviewSettings
{
    public static RemoteReviewSettings Instance { get; } = new RemoteReviewSettings();

    /// <summary>
    /// The value is one int, read under the "MaximumAskForReviewTimes" key.
    /// </summary>
    private RemoteReviewSettings() : base(new RemoteValue<int>("MaximumAskForReviewTimes"))
    {
    }

    public int MaximumAskForReviewTimes => Value;
}
