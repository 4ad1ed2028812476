/*
 * On Start, sets the RectTransform's bottom offset to the safe area's bottom inset; for example, a
 * yMin of 80 gives offsetMin.y 80.
 */
using UnityEngine;

public class SafeAreaHeightAdjustment : MonoBehaviour
{
    void Start()
    {
        var safeRect = Screen.safeArea;
        var rt = GetComponent<RectTransform>();
        rt.offsetMin = new Vector2(rt.offsetMin.x, safeRect.yMin);
    }
}
