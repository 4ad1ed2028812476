/*
 * Forces Unity UI layout to refresh by enabling every LayoutGroup and ContentSizeFitter under an
 * object, then disabling them again in a callback scheduled through CoroutineRunner.DelayCall, so
 * they stay disabled afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public static class LayoutResetter
{
    /// <summary>
    ///     https://forum.unity.com/threads/vertical-layout-and-content-size-fitter-dont-update-when-they-are-suppose-to.682857/#post-5389895
    /// </summary>
    public static void ResetLayout(GameObject obj, bool includeInactive = false)
    {
        var layoutGroups = obj.GetComponentsInChildren<LayoutGroup>(includeInactive);
        var sizeFitters = obj.GetComponentsInChildren<ContentSizeFitter>(includeInactive);
        layoutGroups.ForEach(x => x.enabled = true);
        sizeFitters.ForEach(x => x.enabled = true);

        // The null checks skip components destroyed before the delayed callback runs, since
        // Unity's null comparison also matches destroyed objects.
        CoroutineRunner.DelayCall(null, () =>
        {
            layoutGroups.ForEach(x =>
            {
                if (x != null)
                {
                    x.enabled = false;
                }
            });
            sizeFitters.ForEach(x =>
            {
                if (x != null)
                {
                    x.enabled = false;
                }
            });
        });
    }
}
