/// <summary>
/// Class used to define the guest settings and constants.
/// </summary>
public static partial class Settings
{
    /// <summary>
    /// Weights, ticket counts and timings are in seconds where timed. INITIAL_TICKETS_COUNT (5)
    /// sits above MIN_TICKETS_TO_GIVE_UP (2), so a new guest starts above the give-up level.
    /// </summary>
    public static class GuestsSettings
    {
        /// <summary>
        /// Number of attractions that will have a better chance of gathering guests.
        /// </summary>
        public const int MOST_PROFITABLE_COUNT = 2;
        /// <summary>
        /// Additional weight for being within the X most profitable stadiums.
        /// </summary>
        public const float MOST_PROFITABLE_WEIGHT = 2.0f;
        /// <summary>
        /// Default weight for guest spawning.
        /// </summary>
        public const float DEFAULT_WEIGHT = 1.0f;
        /// <summary>
        /// Initial number of tickets a guest owns.
        /// </summary>
        public const int INITIAL_TICKETS_COUNT = 5;
        /// <summary>
        /// The amount of tickets that a guest must own to stay and not give up. It's a float so guests have a chance
        /// to give up before buying that round.
        /// </summary>
        public const float MIN_TICKETS_TO_GIVE_UP = 2;
        /// <summary>
        /// Guest move speed.
        /// </summary>
        public const float MOVE_SPEED = 8;
        /// <summary>
        /// Number of seconds queue is paused due to being full.
        /// </summary>
        public const float QUEUE_FULL_PAUSE_TIME = 4;
        /// <summary>
        /// Number of attempts a guest will try to enter at an entrance from a queue.
        /// </summary>
        public const int ENTRANCE_ATTEMPTS = 1;
        

        /// <summary>
        /// Defines the configuration for when a guest can display a reaction (or lack thereof)
        /// </summary>
        public static class ReactionSettings
        {
            /// <summary>
            /// If too many reactions are wanted at once choose this as max.
            /// </summary>
            public const int MAX_REACTIONS = 5;

            /// <summary>
            /// Time that a reaction or neutral reaction is displayed, in seconds.
            /// </summary>
            public const float REACTION_DURATION = 3;

            /// <summary>
            /// Max rounds a guest will be in queue before reaction shows
            /// </summary>
            public const int MAX_ROUNDS_IN_QUEUE = 1;

            /// <summary>
            /// Chance for each guest to have a happy reaction when guest is waiting for the ride too long.
            /// </summary>
            public const float HAPPY_REACTION_CHANCE = 0.3f;

            /// <summary>
            /// Percentage of tickets left required to trigger a happy reaction.
            /// </summary>
            public const float HAPPY_REACTION_TRIGGER_TICKETS_RATIO = 0.5f;

            /// <summary>
            /// Chance for each guest to have a neutral reaction when guest is waiting for the ride too long
            /// but didn't trigger a happy reaction.
            /// </summary>
            public const float NEUTRAL_REACTION_CHANCE = 0.05f;
            
            /// <summary>
            /// Percentage of tickets left required to trigger a neutral reaction.
            /// </summary>
            public const float NEUTRAL_REACTION_TRIGGER_RATIO = 0.5f;

            /// <summary>
            /// Time before another reaction can show, in seconds.
            /// </summary>
            public const float NEUTRAL_REACTION_DELAY = 4;
        }

        /// <summary>
        /// Defines the configuration for the guests spawning.
        /// </summary>
        public static class SpawnSettings
        {
            /// <summary>
            /// Guest spawn percentage based on the max map capacity.
            /// </summary>
            public const float MAP_CAPACITY_PERCENTAGE = 1.5f;

            /// <summary>
            /// Attraction capacity percentage where guests can't be added to the queue.
            /// </summary>
            public const float ATTRACTION_CAPACITY_PERCENTAGE = 1;

            /// <summary>
            /// The minimum number of guests at entrance queues to be considered enough guests for a "burst".
            /// </summary>
            public const int MIN_GUESTS_PER_ENTRANCE_QUEUE = 3;

            /// <summary>
            /// The max number of guests that can build up at entrances.
            /// </summary>
            public const int MAX_GUESTS_PER_ENTRANCE_QUEUE = 5;
        }
    }
}
