/// <summary>Mediates between the guest generator model and view.
///     Requests a guest to be spawned every time the model requests one.
/// </summary>
public class GuestGeneratorController
{
    private readonly GuestGeneratorModel model = null;
    private readonly GuestViewFactory guestFactory = null;

    /// <summary>
    /// Spawns one guest view and controller for every guest the model generates, until the model is
    /// disposed.
    /// </summary>
    public GuestGeneratorController(GuestGeneratorModel model, GuestViewFactory guestFactory)
    {
        this.model = model;
        this.guestFactory = guestFactory;

        AddListeners();
    }

    private void AddListeners()
    {
        model.OnDisposed += Dispose;
        model.OnGuestGenerated += GenerateGuest;
    }

    private void RemoveListeners()
    {
        model.OnDisposed -= Dispose;
        model.OnGuestGenerated -= GenerateGuest;
    }

    private void GenerateGuest(IGuestModel model)
    {
        // The returned controller is not stored; the model's events keep it alive and its
        // OnDisposed cleans it up.
        GuestControllerFactory.Create(model, guestFactory);
    }

    private void Dispose()
    {
        RemoveListeners();
    }
}
