/*
 * Moves a UI RectTransform vertically once, in Awake, to keep it within Screen.safeArea. The
 * serialized setting chooses a strategy, and each strategy ends in Move. Move stores the offset in
 * OffsetY and translates the target, scaling the offset by the target's world scale when the
 * parent canvas has a camera.
 */
using UnityEngine;

public class KeepInsideSafeArea : MonoBehaviour
{
    private const float SNAP_OFFSET = 10f;
    private static readonly Vector3[] corners = new Vector3[4];

    public enum SafeAreaSettings
    {
        Default,
        MoveUpwards,
        MoveDownwards,
        SnapTop,
        SnapBottom
    }

    [Header("Android")] [SerializeField] private Camera UICamera;
    [SerializeField] private RectTransform target;
    [SerializeField] private SafeAreaSettings settings;

    private bool WorldSpace => UICamera != null;
    
    public float OffsetY { get; private set;}
    public SafeAreaMoveDirection MovedDirection { get; private set; } = SafeAreaMoveDirection.None;

    private void Awake()
    {
        if (target == null)
        {
            target = GetComponent<RectTransform>();
        }

        // Overwrites the inspector camera with the parent canvas's world camera, which is null for
        // overlay canvases and so turns off world-space handling.
        SetupCamera();
        var safeRect = Screen.safeArea;
        // A full-screen safe area needs no move; OffsetY and MovedDirection keep their defaults.
        if (safeRect.height == Screen.height && safeRect.width == Screen.width)
        {
            return;
        }

        OffsetY = 0;
        switch (settings)
        {
            case SafeAreaSettings.Default:

                target.GetWorldCorners(corners);
                if (WorldSpace)
                {
                    for (var i = 0; i < corners.Length; i++)
                    {
                        corners[i] = UICamera.WorldToScreenPoint(corners[i]);
                    }
                }

                // Corner 2 is top-right and corner 0 is bottom-left: a top above the safe area
                // moves the target down, otherwise a bottom below it moves the target up.
                if (safeRect.yMax < corners[2].y)
                {
                    MoveDown(safeRect);
                }
                else if (safeRect.yMin > corners[0].y)
                {
                    MoveUp(safeRect);
                }
                else
                    MovedDirection = SafeAreaMoveDirection.None;

                break;
            case SafeAreaSettings.MoveUpwards:
                MoveUp(safeRect);
                break;
            case SafeAreaSettings.MoveDownwards:
                MoveDown(safeRect);
                break;
            case SafeAreaSettings.SnapTop:
                SnapToTop(safeRect);
                break;
            case SafeAreaSettings.SnapBottom:
                SnapToBottom(safeRect);
                break;
        }
    }

    private void SnapToTop(Rect safeRect)
    {
        MovedDirection = SafeAreaMoveDirection.Top;
        var targetPosition = Screen.height - target.GetTopRightWorldCorner().y;
        var safeAreaPosition = Screen.height - safeRect.yMax;
        // For example, a target top at 2350 on a 2400 screen gives 50, and a safe yMax of 2300
        // gives 100, so -100 + 50 - 10 = -60 moves the target down until its top sits 10 below the
        // safe edge.
        var deltaPosition = -safeAreaPosition + targetPosition - SNAP_OFFSET;
        Move(deltaPosition);
    }

    private void SnapToBottom(Rect safeRect)
    {
        MovedDirection = SafeAreaMoveDirection.Bottom;
        var bottomRight = target.GetBottomRightWorldCorner();
        Move(safeRect.yMin - bottomRight.y);
    }

    private void MoveUp(Rect safeRect)
    {
        MovedDirection = SafeAreaMoveDirection.Upwards;
        Move(safeRect.yMin);
    }

    private void MoveDown(Rect safeRect)
    {
        MovedDirection = SafeAreaMoveDirection.Downwards;
        // The delta is zero or negative: a 2400 screen with a safe yMax of 2300 moves the target
        // down 100.
        Move(safeRect.yMax - Screen.height);
    }

    private void Move(float delta)
    {
        OffsetY = delta;
        var transformVerticalScale = WorldSpace ? target.lossyScale.y : 1;
        target.Translate(0, delta * transformVerticalScale, 0, Space.Self);
    }

    private void SetupCamera()
    {
        UICamera = GetComponentInParent<Canvas>()?.worldCamera;
    }
}
