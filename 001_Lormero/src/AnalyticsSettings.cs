public static partial class Settings
{
    public static class AnalyticsSettings
    {
        /// <summary>
        /// Both arrays ascend from 5 to 50; they differ only in that ANALYTICS_ROCKETS also holds
        /// 40.
        /// </summary>
        public static readonly int[] ANALYTICS_ROCKETS = { 5, 10, 15, 20, 30, 40, 50 };
        public static readonly int[] ADS_WATCHED = { 5, 10, 15, 20, 30, 50 };
    }
}
