/// <summary>
/// Pins this object's RectTransform over a target RectTransform, shifted by Offset. It recomputes
/// the position every LateUpdate, after other scripts have moved things that frame. Either target
/// setter also places the object at once if Awake has already run. A null target turns the
/// component off.
/// </summary>
public class UIAnchor : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    [UnityEngine.Serialization.FormerlySerializedAs("TargetTransform")]
    private UnityEngine.RectTransform _targetTransform;

    public UnityEngine.Vector2 Offset;

    private UnityEngine.RectTransform rect;

    public UnityEngine.Transform TargetTransform
    {
        get => _targetTransform;
        set
        {
            // If the Transform has no RectTransform, the field becomes null but enabled stays
            // true; the next LateUpdate then turns the component off.
            _targetTransform = value != null ? value.GetComponent<UnityEngine.RectTransform>() : null;

            enabled = value != null;

            // Before Awake, rect is still null, so the first placement waits for LateUpdate.
            if (enabled && rect != null && _targetTransform != null)
            {
                rect.anchoredPosition = SwitchToRectTransform(_targetTransform, rect) + Offset;
            }
        }
    }

    public UnityEngine.RectTransform TargetRectTransform
    {
        get => _targetTransform;
        set
        {
            _targetTransform = value;

            enabled = value != null;

            if (enabled && rect != null)
            {
                rect.anchoredPosition = SwitchToRectTransform(_targetTransform, rect) + Offset;
            }
        }
    }

    private void Awake()
    {
        rect = GetComponent<UnityEngine.RectTransform>();
    }

    private void LateUpdate()
    {
        // Turning off here stops the null check from running again each frame until a new target
        // is set.
        if (TargetTransform == null)
        {
            enabled = false;
            return;
        }
        rect.anchoredPosition = SwitchToRectTransform(TargetRectTransform, rect) + Offset;
    }

    private UnityEngine.Vector2 SwitchToRectTransform(UnityEngine.RectTransform from, UnityEngine.RectTransform to)
    {

        UnityEngine.Vector2 fromPivotDerivedOffset = new UnityEngine.Vector2(
            from.rect.width * from.pivot.x + from.rect.xMin,
            from.rect.height * from.pivot.y + from.rect.yMin);


        // A null camera maps world coordinates straight to screen pixels, as on a screen-space
        // overlay canvas.
        UnityEngine.Vector2 screenP = UnityEngine.RectTransformUtility.WorldToScreenPoint(null, from.position);
        screenP = screenP + fromPivotDerivedOffset;


        UnityEngine.Vector2 localP;

        UnityEngine.RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenP, null, out localP);

        UnityEngine.Vector2 pivotDerivedOffset = new UnityEngine.Vector2(
            to.rect.width * to.pivot.x + to.rect.xMin,
            to.rect.height * to.pivot.y + to.rect.yMin);

        // localP is measured from the current position, so adding it to anchoredPosition gives the
        // target spot. For example, localP (10, 0) with a zero pivot term moves the object 10
        // units right.
        return to.anchoredPosition + localP - pivotDerivedOffset;
    }
}
