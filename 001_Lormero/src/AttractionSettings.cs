/// <summary>
/// Class used to define the attraction settings and constants.
/// </summary>
public static partial class Settings
{
    public static class AttractionSettings
    {
        /// <summary>
        /// Float value, distinct from MapEntranceSettings.QUEUE_ENTITY_RADIUS, which shares the
        /// name but is an int with value 1.
        /// </summary>
        public const float QUEUE_ENTITY_RADIUS = 0.85f;
    }
}
