/*
 * Connects the migration feedback model to a lazily created popup view in the persistent popups
 * container and to the idle-reward UI controller, then initializes the controller.
 */
using UnityEngine;

public class MigrationFeedbackManager
{
    public void Initialize()
    {
        new MigrationFeedbackController(GameSession.Current.MigrationFeedbackModel, 
                MigrationFeedbackViewFactory.LazyCreate(GameSession.Current.UIManager.PersistentUI.PopupsContainer),
                GameContext.Current.AdPlacementsManager.IdleRewardUIController)
            .Initialize();
    }
}
