/*
 * Keeps a UI RectTransform over a world-space target by projecting the target through a camera
 * every frame. Each enabled anchor subscribes to the shared manager's late-update event, so
 * positioning runs after ordinary Update work has moved things. The tracked point is either the
 * pivot's live position plus Offset or a snapshot taken when the pivot is set. When the element
 * leaves the screen on a culled axis, it is parked far off-screen and the transition is reported.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class WorldSpaceAnchor : MonoBehaviour
{
    public delegate void OutOfBoundsHandler(bool outOfBounds);

    [SerializeField] private Transform pivot;

    [Tooltip("If this object should be culled when vertically out of canvas")] 
    [SerializeField] private bool verticalCull = true;

    [Tooltip("If this object should be culled when horizontally out of canvas")] 
    [SerializeField] private bool horizontalCull;
    
    [SerializeField] private bool isDynamicPivot;
    public Vector3 Offset;
    
    private RectTransform rect;
    private Vector3 staticPivotPosition;
    private bool wasOutOfBounds;
    /// <summary>
    /// Parking position used while culled: (-1000, -1000, 0), well left of and below the screen.
    /// </summary>
    private readonly Vector3 outOfBounds = -Vector2.one * 1000;
    private Vector3 DynamicPivotPosition => pivot.position + Offset;

    public event OutOfBoundsHandler OnOutOfScreenBounds;
    public Camera Camera { get; set; }

    public bool IsDynamicPivot
    {
        get => isDynamicPivot;
        set
        {
            // The snapshot is retaken before the flag changes, so switching to static mode freezes
            // the element where the pivot is now.
            SetPivotPosition();
            isDynamicPivot = value;
        }
    }

    private void Awake()
    {
        Setup();
    }

    private void OnEnable()
    {
        // Also refreshes the static snapshot and the camera fallback on every enable, not only in
        // Awake.
        Setup();
        
        WorldSpaceAnchorManager.Instance.OnLateUpdate += OnLateUpdate;
    }

    private void OnDisable()
    {
        // While the application is quitting, the unsubscribe is skipped so the manager's Instance
        // is not accessed during shutdown.
        if (ApplicationSession.IsQuitting) return;
        
        WorldSpaceAnchorManager.Instance.OnLateUpdate -= OnLateUpdate;
    }
    
    private void OnDestroy()
    {
        if (ApplicationSession.IsQuitting) return;
        
        WorldSpaceAnchorManager.Instance.OnLateUpdate -= OnLateUpdate;
    }

    private void Setup()
    {
        rect = GetComponent<RectTransform>();

        if (Camera == null)
        {
            Camera = Camera.main;
        }

        if (pivot != null)
        {
            SetPivotPosition();
        }
    }

    private void Start()
    {
        FollowPivot();
    }
    
    private void OnLateUpdate()
    {
        FollowPivot();
    }

    private void SetPivotPosition()
    {
        if (pivot != null)
        {
            staticPivotPosition = pivot.position + Offset;
        }
    }

    private void FollowPivot()
    {
        if (pivot == null)
        {
            Debug.LogError(name + " has no pivot!", gameObject);
            return;
        }

        if (Camera != null)
        {
            // In static mode the snapshot is used, so a moving pivot is not followed until
            // SetPivot, Setup or the IsDynamicPivot setter retakes it.
            var worldPosition = IsDynamicPivot ? DynamicPivotPosition : staticPivotPosition;

            var screenPoint = Camera.WorldToScreenPoint(worldPosition);
            // WorldToScreenPoint puts the distance from the camera in z. Zeroing it keeps the
            // element in the canvas plane.
            screenPoint.z = 0;

            if (IsOutOfBounds(screenPoint))
            {
                rect.position = outOfBounds;
                
                // wasOutOfBounds makes the event fire only on a change of state, not on every
                // frame the element stays culled.
                if (!wasOutOfBounds)
                {
                    OnOutOfScreenBounds?.Invoke(true);
                    wasOutOfBounds = true;
                }
            }
            else
            {
                rect.position = screenPoint;

                if (wasOutOfBounds)
                {
                    OnOutOfScreenBounds?.Invoke(false);
                    wasOutOfBounds = false;
                }   
            }
        }
    }

    /// <summary>
    /// Compares the element's pixel extents with the screen size. For example, with verticalCull
    /// on, a center at y = 1100 on a screen 1080 pixels high with a bottom extent of 10 gives 1090.
    /// That is above the top edge, so the element is culled.
    /// </summary>
    private bool IsOutOfBounds(Vector3 center)
    {
        if (verticalCull)
        {
            var bottomWorld = center.y - rect.GetBottomExtent();
            if (bottomWorld > Screen.height)
            {
                return true;
            }

            var topWorld = center.y + rect.GetTopExtent();
            if (topWorld < 0)
            {
                return true;
            }    
        }

        if (horizontalCull)
        {
            var leftWorld = center.x - rect.GetLeftExtent();
            if (leftWorld > Screen.width)
            {
                return true;
            }
            
            var rightWorld = center.x + rect.GetRightExtent();
            if (rightWorld < 0)
            {
                return true;
            }    
        }

        return false;
    }

    public void SetPivot(Transform pivot)
    {
        // A null pivot destroys the whole anchor object rather than leaving it without a target.
        if (pivot == null)
        {
            Debug.LogWarning(name + " has no pivot, destroying ", gameObject);
            Destroy(gameObject);
            return;
        }
        
        this.pivot = pivot;
        SetPivotPosition();
    }
    
    public void RemovePivot()
    {
        pivot = null;
        Destroy(gameObject);
    }
}
