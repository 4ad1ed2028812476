/// <summary>
/// Class used to define the firebase/cloud settings and constants.
/// </summary>
public static partial class Settings
{
    public static class FirebaseSettings
    {
        // Time in seconds between consequent upload from client to cloud
        public const float SOCIAL_UPLOAD_COOLDOWN = 5 * 60f;
        // Time in seconds between consequent friends data downloads from cloud to client
        public const float SOCIAL_DOWNLOAD_COOLDOWN = 5 * 60f;
        // Max time in seconds cloud data is stored (10 days)
        public const float SOCIAL_CACHE_MAX_AGE = 10 * 24 * 60 * 60f;
        
        /// <summary>
        /// 5 * 60 = 300 seconds, the same as the social upload cooldown.
        /// </summary>
        public const float CLOUD_UPLOAD_COOLDOWN = 5 * 60f;
    }
}
