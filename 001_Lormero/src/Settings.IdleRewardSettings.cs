/// <summary>
/// Defines the settings of Idle rewards.
/// </summary>
public static partial class Settings
{
    /// <summary>
    /// Example with IDLE_REWARD_RATIO 1: two hours away at 50 per second of production gives 7200 *
    /// 50 * 1 = 360000. Absences under 10 seconds give nothing.
    /// </summary>
    public static class IdleRewardSettings
    {
        /// <summary>
        /// The minimum number of seconds a player must be away for to get an idle reward (eg. if the player had soft currency rewards popup without the daily rewards).
        /// </summary>
        public const float MINIMUM_RESUME_TIME = 10; // seconds

        /// <summary>
        /// How much idle reward will be given to the player when they are away/offline, as a multiplier of their our current production.
        /// </summary>
        public const float IDLE_REWARD_RATIO = 1; // 0 is disabled, 1 for equal to normal production
    }
}
