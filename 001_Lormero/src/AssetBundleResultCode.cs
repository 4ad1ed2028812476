/// <summary>
/// Result of the bundle download.
/// </summary>
public enum AssetBundleResultCode
{
    /// <summary>
    /// Success is 0 and the default value; failure codes are negative.
    /// </summary>
    NetworkError = -2,
    Unknown = -1,
    Success = 0
}
