/// <summary>
/// Class used to define various settings and constants.
/// </summary>
public static partial class Settings
{
    public static class AdSettings
    {
        /// <summary>
        /// 45 * 60 = 2700 seconds.
        /// </summary>
        public const int ADS_RENEW_TIME = 45 * 60; // 45 minutes in seconds
    }
}
