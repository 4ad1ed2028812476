/*
 * Wires the notification-permission model to its popup controller, using the current game
 * session's services, and disposes both together.
 */
using System;

public class NotificationPermissionManager : IDisposable
{
	public readonly NotificationPermissionModel Model;

	private readonly AskForNotificationPermissionPopupUIController controller;

	public NotificationPermissionManager(NotificationPermissionData data)
	{
		Model = new NotificationPermissionModel(data, GameSession.Current.TutorialModel, GameSession.Current.ManagementCenterWrapper.Current, GameSession.Current.LocalNotificationManager, RemoteNotificationPermissionSettings.Instance);
		controller = new AskForNotificationPermissionPopupUIController(Model, AskForNotificationPermissionViewFactory.LazyCreateUI(GameSession.Current.UIManager.PersistentUI.PopupsContainer), GameSession.Current.AudioModel.SFX);

		// Runs after the controller is built, because it can request the popup at once if an
		// unlock is already available.
		Model.Initialize();
	}

	public void Dispose()
	{
		Model.Dispose();
		controller.Dispose();
	}
}
