/// <summary>
/// Creates a companion model backed by the shared localization provider.
/// </summary>
public static class TutorialCompanionModelFactory
{
    public static TutorialCompanionModel Create()
    {
        return new TutorialCompanionModel(LocalizationProvider.Instance);
    }
}
