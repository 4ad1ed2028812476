/// <summary>
/// Try-pattern lookup of the settings for a tutorial step id.
/// </summary>
public interface ITutorialSettingsProvider {
    bool TryGetSettings(TutorialStepId step, out TutorialStepSettings settings);
}
