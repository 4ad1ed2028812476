/*
 * Decides when to ask for notification permission: after the final tutorial step, and on the first
 * map when the second or fourth workstation becomes unlockable. Each trigger is skipped if
 * permission is already granted, and the stadium triggers also need RepeatNotificationPopup.
 * Requests go out as OnPermissionPopupRequested; only AskForPermission shows the system dialog.
 */
using System;
using UnityEngine;

public class NotificationPermissionModel : IDisposable
{
	public event Action OnPermissionPopupRequested;

	/// <summary>
	/// True if repeating is off, or if no prompt has been recorded yet.
	/// </summary>
	public bool IsFirstNotificationPrompt => !settings.RepeatNotificationPopup || (!data.AskedTutorial && !data.AskedFirstStadiumReady && !data.AskedRacingStadiumReady);
	/// <summary>
	/// True if repeating is off, or if exactly the tutorial and first-stadium prompts have been
	/// recorded.
	/// </summary>
	public bool SingleOptionPopup => !settings.RepeatNotificationPopup || (data.AskedTutorial && data.AskedFirstStadiumReady && !data.AskedRacingStadiumReady);

	private readonly NotificationPermissionData data;
	private readonly IManagementCenterModel managementCenter;
	private readonly Lormero.Notifications.ILocalNotificationManager manager;
	private readonly INotificationPermissionSettings settings;
	private readonly ITutorialStepStateProvider tutorialStepStateProvider;

	private bool HasPermissions => manager.HasPermissions;

	public NotificationPermissionModel(NotificationPermissionData data, ITutorialStepStateProvider tutorialStepStateProvider, IManagementCenterModel managementCenter, Lormero.Notifications.ILocalNotificationManager manager, INotificationPermissionSettings settings)
	{
		this.data = data;
		this.managementCenter = managementCenter;
		this.manager = manager;
		this.settings = settings;
		this.tutorialStepStateProvider = tutorialStepStateProvider;
	}

	public void Initialize()
	{
		tutorialStepStateProvider.OnStepCompleted += HandleTutorialStepComplete ;
		managementCenter.OnUnlockableEntityAvailable += HandleEntityUnlockAvailable;
		// Checks the current availability once, so an unlock that is reachable at startup still
		// prompts.
		HandleEntityUnlockAvailable(managementCenter.IsNextEntityAvailable);
	}

	private void HandleTutorialStepComplete(TutorialStepId completedStep)
	{
		if (completedStep != TutorialStepId.FinalExplanation)
		{
			return;
		}
		TutorialAskForPermission();
	}

	private void HandleEntityUnlockAvailable(bool canUnlock)
	{
		if (!canUnlock)
		{
			return;
		}


		// Unlocks prompt only while the highest available map is Map0.
		if (managementCenter.HighestAvailableMap != global::MapId.Map0)
		{
			return;
		}

		if (managementCenter.NextEntityToUnlock.Id == WorkstationId.Workstation2)
		{
			FirstStadiumNotificationAskForPermission();
		}
		else if (managementCenter.NextEntityToUnlock.Id == WorkstationId.Workstation4)
		{
			RacingStadiumNotificationAskForPermission();
		}
	}

	private void TutorialAskForPermission()
	{
		if (HasPermissions)
		{
			return;
		}

		// The event fires before the flag is set, so handlers still see the state from before the
		// prompt. For example, IsFirstNotificationPrompt is still true during the first tutorial
		// prompt.
		PromptAskForPermission();
		data.AskedTutorial = true;
	}

	private void FirstStadiumNotificationAskForPermission()
	{
		if (HasPermissions)
		{
			return;
		}

		if (!settings.RepeatNotificationPopup)
		{
			return;
		}

		PromptAskForPermission();
		data.AskedFirstStadiumReady = true;
	}

	private void RacingStadiumNotificationAskForPermission()
	{
		if (HasPermissions)
		{
			return;
		}

		if (!settings.RepeatNotificationPopup)
		{
			return;
		}

		PromptAskForPermission();
		data.AskedRacingStadiumReady = true;
	}

	/// <summary>
	/// Only raises the event; none of the checks or flags above apply here.
	/// </summary>
	public void PromptAskForPermission()
	{
		OnPermissionPopupRequested?.Invoke();
	}

	public void AskForPermission()
	{
		manager.AskForPermission();
	}

	public void Dispose()
	{
		tutorialStepStateProvider.OnStepCompleted -= HandleTutorialStepComplete;
		managementCenter.OnUnlockableEntityAvailable -= HandleEntityUnlockAvailable;
	}
}
