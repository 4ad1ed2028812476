using System;

/// <summary>
/// Owns the quests of the active map: the model and the controllers of the quests button and
/// panel.
/// </summary>
public class QuestManager : IDisposable
{
    public readonly QuestManagerModel Model;
    public readonly OpenQuestsButtonUIController OpenQuestsButtonController;
    public readonly QuestUIController UIController;

    /// <summary>
    /// Needs the active map to be loaded, since quest rewards and trackers read it.
    /// </summary>
    public QuestManager(QuestProgressData data)
    {
        var uiManager = GameSession.Current.UIManager;

        Model = new QuestManagerModel(data, RemoteQuestSettings.Instance,
            new ActiveQuestFactory(QuestTrackerFactory.Instance, RequirementTrackerFactory.Instance, data, GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo));
        Model.Initialize();

        OpenQuestsButtonController = new OpenQuestsButtonUIController(Model, uiManager.PersistentUI.OpenQuestsButton, GameSession.Current.TutorialModel);
        UIController = new QuestUIController(Model, QuestViewFactory.LazyCreateQuestUI(uiManager.PersistentUI.FullScreenUIContainer), GameSession.Current.AudioModel.SFX, uiManager.ItemEarnedFeedback);
    }

    public void Dispose()
    {
        Model.Dispose();
        OpenQuestsButtonController.Dispose();
        UIController.Dispose();
    }
}
