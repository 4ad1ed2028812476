/// <summary>
/// Builds the epic upgrade UI controller from the given model and sound model. It adds a
/// confirmation popup, created on first use inside the current session's persistent popups
/// container, and uses the session's tutorial model as tutorial state.
/// </summary>
public static class EpicUpgradeControllerFactory
{
    public static EpicUpgradeUIController CreateUI(IEpicUpgradeManagerModel model, ISoundEffectsModel audioModel)
    {
        return new EpicUpgradeUIController(
            model,
            audioModel,
            EpicUpgradeViewFactory.LazyCreateConfirmationPopup(GameSession.Current.UIManager.PersistentUI.PopupsContainer),
            GameSession.Current.TutorialModel
        );
    }
}
