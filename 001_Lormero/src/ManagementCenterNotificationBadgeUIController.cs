/// <summary>
/// Shows or hides a badge that opens the management center. When model.IsNextEntityAvailable is
/// true, it creates the lazy view if needed, wires its click to model.Interact and enables it.
/// Otherwise it disables the view, but only if the view already exists. The badge is evaluated in
/// the constructor and again on each OnUnlockableEntityAvailable, and Dispose unsubscribes from
/// both sources.
/// </summary>
public class ManagementCenterNotificationBadgeUIController : System.IDisposable
{
	private readonly ManagementCenterModel model;

	private readonly System.Lazy<ManagementCenterNotificationBadgeUIView> view;

	public ManagementCenterNotificationBadgeUIController(ManagementCenterModel model, System.Lazy<ManagementCenterNotificationBadgeUIView> view)
	{
		this.model = model;
		this.view = view;
		this.model.OnUnlockableEntityAvailable += HandleUnlockableEntityAvailable;
		if (view.IsValueCreated)
		{
			AddViewListeners();
		}
		EvaluateNotification();
	}

	private void OpenManagementCenterUI()
	{
		model.Interact();
	}

	private void HandleUnlockableEntityAvailable(bool a)
	{
		EvaluateNotification();
	}

	private void EvaluateNotification()
	{
		if (model.IsNextEntityAvailable)
		{
			InitializeView();
			view.Value.Enable();
		}
		else if (view.IsValueCreated)
		{
			view.Value.Disable();
		}
	}

	private void InitializeView()
	{
		// Checked before view.Value is read, since reading it creates the view; this way the click
		// listener is added exactly once.
		if (!view.IsValueCreated)
		{
			AddViewListeners();
		}
	}

	private void AddViewListeners()
	{
		view.Value.OnClick += OpenManagementCenterUI;
	}

	private void RemoveViewListeners()
	{
		if (view.IsValueCreated)
		{
			view.Value.OnClick -= OpenManagementCenterUI;
		}
	}

	public void Dispose()
	{
		model.OnUnlockableEntityAvailable -= HandleUnlockableEntityAvailable;
		RemoveViewListeners();
	}
}
