/*
 * Serves the tutorial step settings from Value through the shared Instance.
 */
using Lormero.RemoteConfig;

public class RemoteTutorialSettings : RemoteConfigSettings<TutorialSettings>, ITutorialSettings
{
    public static RemoteTutorialSettings Instance { get; } = new RemoteTutorialSettings();

    public TutorialStepSettings[] StepSettings => Value.StepSettings;
}
