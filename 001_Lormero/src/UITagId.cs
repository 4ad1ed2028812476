public static class UITagId
{
    /// <summary>
    /// One constant, so every use of this tag has the same spelling.
    /// </summary>
    public const string EssentialTutorialDisabled = "EssentialTutorialDisabled";
}
