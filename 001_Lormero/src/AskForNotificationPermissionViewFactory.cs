/*
 * Creates the notification-permission popup from a Resources prefab and keeps a single static
 * instance, so every caller, whether it goes straight in or through the Lazy wrapper, gets the
 * same popup.
 */
using System;
using UnityEngine;

public static class AskForNotificationPermissionViewFactory
{
    private static AskForNotificationPermissionPopupUIView popupInstance;

    public static Lazy<AskForNotificationPermissionPopupUIView> LazyCreateUI(Transform parent)
    {
        // The Lazy defers loading and instantiating until Value is first read, and parent is
        // captured now.
        return new Lazy<AskForNotificationPermissionPopupUIView>(() => CreateUI(parent));
    }

    public static AskForNotificationPermissionPopupUIView CreateUI(Transform parent)
    {
        // Unity's overloaded null check is also true after the instance has been destroyed, so a
        // new one is made then; otherwise parent is ignored on later calls.
        if (popupInstance == null)
        {
            popupInstance = UnityEngine.Object.Instantiate(Resources.Load<AskForNotificationPermissionPopupUIView>("AskForNotificationPermissionPopupUIView"), parent);
        }

        return popupInstance;
    }
}
