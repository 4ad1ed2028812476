/*
 * Lockable bottom bar button that also sets its notification animator to the tremble trigger when
 * the notification is shown and to idle when hidden.
 */
using UnityEngine;

public class OpenCityManagementButton : LockableBottomBarButton
{
    [SerializeField]
    private Animator notificationAnimator = null;

    public override void SetNotificationActive(bool active)
    {
        base.SetNotificationActive(active);
        notificationAnimator.SetTrigger(active ? "tremble" : "idle");
    }
}
