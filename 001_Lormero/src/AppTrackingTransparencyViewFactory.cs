/*
 * Loads the tracking-transparency popup prefab from Resources and instantiates it under the given
 * parent, either at once or deferred.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AppTrackingTransparencyViewFactory
{
    public static Lazy<AppTrackingTransparencyView> LazyCreatePopup(Transform parent)
    {
        // The popup is built on the first Value access, and only once for each Lazy.
        return new Lazy<AppTrackingTransparencyView>(() => CreatePopup(parent));
    }

    public static AppTrackingTransparencyView CreatePopup(Transform parent)
    {
        var resource = Resources.Load<AppTrackingTransparencyView>("AppTrackingTransparencyUIView");
        return Object.Instantiate(resource, parent);
    }
}
