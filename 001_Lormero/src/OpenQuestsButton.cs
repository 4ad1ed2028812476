/*
 * While glow is off, passes the notification flag to the base button and triggers the tremble or
 * idle animation.
 */
using UnityEngine;

public class OpenQuestsButton : LockableBottomBarButton
{
    [SerializeField]
    private Animator notificationAnimator;

    public override void SetNotificationActive(bool active)
    {
        if (!GlowEnabled)
        {
            base.SetNotificationActive(active);

            notificationAnimator.SetTrigger(active ? "tremble" : "idle");
        }
    }
}
