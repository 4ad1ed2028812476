/// <summary>
/// Shop button for the bottom bar; all of its behaviour comes from the lockable base button.
/// </summary>
public class OpenShopButton : LockableBottomBarButton
{
}
