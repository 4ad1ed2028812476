/// <summary>
/// Creates a GuestReactionControllerUI for a reaction model, using a new view factory plus the
/// coroutine runner, tutorial companion manager and management center from the current game context
/// and session.
/// </summary>
public static class GuestReactionControllerFactory
{
    public static GuestReactionControllerUI Create(MapGuestReactionModel model)
    {
        return new GuestReactionControllerUI(new GuestReactionViewFactory(),
            model, GameContext.Current.CoroutineRunner, GameSession.Current.TutorialModel.CompanionManager,
            GameContext.Current.MapManager.ManagementCenter);
    }
}
