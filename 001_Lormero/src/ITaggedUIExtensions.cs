/// <summary>
/// Register or unregister a tagged UI element with the current session's tag manager; unsubscribing
/// is skipped when no session exists.
/// </summary>
public static class ITaggedUIExtensions
{
	public static void SubscribeSelf(this ITaggedUI self)
		=> GameSession.Current.UIManager.TagManager.SubscribeElement(self);

	public static void UnsubscribeSelf(this ITaggedUI self)
	{
		if (GameSession.Current != null)
			GameSession.Current.UIManager.TagManager.UnsubscribeElement(self);
	}
}
