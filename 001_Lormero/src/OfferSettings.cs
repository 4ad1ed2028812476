/// <summary>
/// Settings used for Offers.
/// </summary>
public static partial class Settings
{
    /// <summary>
    /// Set to 1, so a single Shop interaction is enough before the advert becomes available.
    /// </summary>
    public static class OfferSettings
    {
        /// <summary>
        /// Player must X number of interactions with the Shop screen before the advert for it becomes available.
        /// </summary>
        public const int NO_OFFER_INTERACTIONS = 1;
    }
}
