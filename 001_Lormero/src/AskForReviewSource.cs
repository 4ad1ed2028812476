/// <summary>
/// The different sources for when we can ask for a review.
/// </summary>
public enum AskForReviewSource
{
    /// <summary>
    /// Values follow declaration order starting at 0 with BuildFirstStadium.
    /// </summary>
    BuildFirstStadium,
    BuildStadium,
    Debug,
    Tutorial,
    Settings
}
