/// <summary>
/// On entering the game context, deactivates the EssentialTutorialDisabled UI tag through the tag
/// manager.
/// </summary>
public abstract class EssentialTutorialStep : GameContextTutorialStep
{
    protected override void OnStartInGameContext()
    {
        base.OnStartInGameContext();
        GameSession.UIManager.TagManager.SetTagActive("EssentialTutorialDisabled", false);
    }
}
