/// <summary>
/// Binds the management center building on the map to its model. The view's notification follows
/// model.IsNextEntityAvailable, and the city-available notification turns on when a build reaches
/// Workstation5 or later while a next map exists. Clicks are forwarded to model.Interact. Listeners
/// are attached in the constructor and removed when the view raises OnDestroyed, and the city
/// notification always starts hidden.
/// </summary>
public class ManagementCenterController
{
	private readonly ManagementCenterModel model;

	private readonly ManagementCenterView view;

	public ManagementCenterController(ManagementCenterModel model, ManagementCenterView view)
	{
		this.model = model;
		this.view = view;
		AddListeners();
		EvaluateNotification();
		view.CityAvailableNotification.SetActive(false);
	}

	private void AddListeners()
	{
		model.OnUnlockableEntityAvailable += EvaluateNotification;
		model.OnEntityBuilt += EvaluateNewMapNotification;
		view.OnClick += HandleInteraction;
		view.OnDestroyed += OnViewDestroyed;
	}

	private void RemoveListeners()
	{
		model.OnUnlockableEntityAvailable -= EvaluateNotification;
		model.OnEntityBuilt -= EvaluateNewMapNotification;
		view.OnClick -= HandleInteraction;
		view.OnDestroyed -= OnViewDestroyed;
	}

	private void OnViewDestroyed()
	{
		RemoveListeners();
	}

	/// <summary>
	/// The default argument lets this method serve both as a bool event handler and as a plain call
	/// from the constructor.
	/// </summary>
	private void EvaluateNotification(bool _ = false)
	{
		view.Notification.SetActive(model.IsNextEntityAvailable);
	}

	private void EvaluateNewMapNotification(WorkstationId workstation)
	{
		if (model.NextMap == MapId.Invalid)
		{
			view.CityAvailableNotification.SetActive(false);
		}
		else if (workstation >= WorkstationId.Workstation5)
		{
			view.CityAvailableNotification.SetActive(true);
		}
	}

	private void HandleInteraction()
	{
		model.Interact();
	}
}
