/// <summary>
/// Various feedback options
/// </summary>
public enum ButtonFeedbackOptions
{
    /// <summary>
    /// None is 0 and the default. All is a separate member, not a combination of flags.
    /// </summary>
    None,
    Sound,
    Visual,
    All
}
