/// <summary>
/// Builds a guest view from the factory and wraps it, with the given model, in a new
/// GuestController.
/// </summary>
public static class GuestControllerFactory
{
    public static GuestController Create(IGuestModel model, GuestViewFactory guestFactory)
    {
        var view = guestFactory.Create();
        return new GuestController(model, view);
    }
}
