/// <summary>
/// Class to unify all guest spawning parameters accessible from one location.
/// </summary>
public static partial class Settings
{
    /// <summary>
    /// GUEST_SPAWN_BURST_SIZE 5 every 0.5 seconds allows up to 10 guests entering per second. A
    /// bottleneck lasts up to 20 seconds, followed by a 10-second cooldown.
    /// </summary>
    public static class MapEntranceSettings
    {
        /// <summary>
        /// How many guests can enter the map at the same time.
        /// </summary>
        public const int GUEST_SPAWN_BURST_SIZE = 5;
        /// <summary>
        /// Time (in seconds) between sets of GUEST_SPAWN_BURST_SIZE guests being spawned.
        /// </summary>
        public const float GUEST_SPAWN_BURST_FREQUENCY = 0.5f;
        /// <summary>
        /// Stop new guests from spawning when the queue is full.
        /// </summary>
        public const int QUEUE_CAPACITY = 10;
        /// <summary>
        /// How many contiguous positions a guest will attempt to occupy.
        /// </summary>
        public const int QUEUE_ENTITY_RADIUS = 1;
        
        /// <summary>
        /// The amount of seconds before an entrance bottleneck can happen again.
        /// </summary>
        public const float BOTTLENECK_COOLDOWN = 10;
        
        /// <summary>
        /// The amount of seconds that an entrance bottleneck will last.
        /// </summary>
        public const float MAX_BOTTLENECK_DURATION = 20;
    }
}
