/*
 * Moves a camera rig over the ground plane from touch input. One finger drags the rig, two fingers
 * pinch to move the child camera along its local z, and releasing a drag leaves a velocity that
 * friction reduces each frame. Update reads the shared input handler and routes to OnPress and
 * FollowPointer, to OnZoomStart and HandleZoom, or to OnRelease and Inertia, which all share the
 * drag and zoom state fields. Scripted moves run through one coroutine helper and disable the
 * component while they run, which stops Update so touches cannot fight the animation. SetBounds
 * must be called before any clamped SetPosition.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using Lormero.EventSystems;

public class CameraDrag : MonoBehaviour, ICoroutineRunner
{
    [SerializeField] private new Camera camera;
    [SerializeField] private float friction = 0.9f;
    [SerializeField] private float minZoom = 50;
    [SerializeField] private float maxZoom = 100;

    //auxiliar para a animação da camera
    protected readonly UniqueCoroutine animateCameraCoroutine = new UniqueCoroutine();
    /// <summary>
    /// Viewport point at the horizontal center, 80% up the screen; non-centered interest points are
    /// placed under it.
    /// </summary>
    private readonly Vector3 UpperCenter = new Vector3(0.5f, 0.8f, 0f);
    /// <summary>
    /// Horizontal plane at y = 0 that screen touches are projected onto.
    /// </summary>
    private readonly Plane ground = new Plane(Vector3.up, Vector3.zero);
    /// <summary>
    /// Static, so every instance shares one handler.
    /// </summary>
    protected static readonly ICameraInputHandler input = new CameraTouchInputHandler();

    private Vector3 initialPosition;
    private Vector3 cameraInitialPosition;
    /// <summary>
    /// Velocity in world units per second along x and z, captured at release and consumed by
    /// Inertia.
    /// </summary>
    private Vector3 releaseVelocity;
    private Vector3 dragOrigin;
    private Vector3 lastDragPosition;

    /// <summary>
    /// Zoom target that animations use when no zoom is given; only pinching updates it after Awake.
    /// </summary>
    private float lastZoomPosition;
    private float lastZoomDistance;
    private float zoomSensitivity;

    private bool zooming;
    private bool dragging;

    private LormeroInputModule inputModule;

    public CameraBoundsManager Bounds { get; private set; }
    protected virtual int BlockingLayer { get; set; }
    public Camera Camera { get { return camera; } }

    /// <summary>
    /// Zoom is the child camera's local z, not a field of view.
    /// </summary>
    public float CurrentZoom => camera.transform.localPosition.z;


    protected virtual void Awake()
    {
        initialPosition = transform.position;
        cameraInitialPosition = Camera.transform.localPosition;

        animateCameraCoroutine.Setup(this);
        // Scales squared pixel distance to zoom units. Example: on a 1080-pixel short side this is
        // about 0.000926, so fingers going from 100 to 200 pixels apart (a squared change of
        // 30000) add about 27.8 to the local z before it is clamped to the zoom range.
        zoomSensitivity = 1f / Mathf.Min(Screen.height, Screen.width);
        lastZoomPosition = camera.transform.localPosition.z;

        SetCameraBlockingLayer();
    }

    /// <summary>
    /// Clears drag state so that re-enabling after an animation does not resume a stale drag or
    /// inertia; zoom state is left as it is.
    /// </summary>
    protected virtual void OnEnable()
    {
        dragOrigin = Vector3.zero;
        releaseVelocity = Vector3.zero;
        dragging = false;
    }

    public void SetBounds(CameraBoundsManager bounds)
    {
        Bounds = bounds;
        Bounds.RefreshBounds();
    }

    public void FocusOnInterestPoint(CameraPosition interestPoint)
    {
        Vector3 viewportOffset;

        float? zoom = null;
        // Centered points move the rig straight onto the stored position, with no zoom change.
        if (interestPoint.Id.IsCentered())
        {
            viewportOffset = transform.position;
        }
        else
        {
            // Measures, at the initial zoom, where the upper-center viewport point hits the
            // ground, then restores the zoom; the rig's offset from that point puts the stored
            // position under it.
            var zoomCache = CurrentZoom;
            SetZoom(cameraInitialPosition.z);
            viewportOffset = GetTouchWorldPosition(Camera.ViewportToScreenPoint(UpperCenter));
            SetZoom(zoomCache);
            zoom = interestPoint.ZoomDistance;
        }
        // The component itself is passed as enableDragOnEnd, and Unity's object-to-bool conversion
        // makes it true while the component exists.
        AnimateToPosition(interestPoint.Position + (transform.position - viewportOffset), zoom, this, 0.3f);
    }

    public void MoveToInitialPosition()
    {
        SetPosition(initialPosition);
    }

    public void SetPosition(Vector3 position, bool clamp = true)
    {
        // Clamping dereferences Bounds, so SetBounds must have run first; setting the position
        // also cancels inertia.
        transform.position = clamp ? Bounds.SafeArea.Clamp(position) : position;
        releaseVelocity = Vector3.zero;
    }

    public void SetZoom(float zoom, bool clamp = true)
    {
        float newZoom = clamp ? Mathf.Clamp(zoom, minZoom, maxZoom) : zoom;
        // Resets the camera's local x and y to zero along with the new z.
        Camera.transform.localPosition = new Vector3(0, 0, newZoom);
    }

    public void FollowTarget(Transform target, float smoothTime = 0.3f)
    {
        animateCameraCoroutine.Start(FollowTargetRoutine(target, smoothTime));
    }

    public void AnimateToPosition(Vector3 position, bool enableDragOnEnd = true, float duration = 0.5f)
    {
        AnimateToPosition(position, null, enableDragOnEnd, duration);
    }

    public void AnimateToPosition(Vector3 position, float? zoom, bool enableDragOnEnd = true, float duration = 0.5f)
    {
        // Coroutines cannot run on an inactive object, so the rig snaps there unclamped instead
        // and the zoom argument is dropped.
        if (gameObject.activeInHierarchy)
        {
            animateCameraCoroutine.Start(AnimateToPositionRoutine(position, zoom, enableDragOnEnd, duration));
        }
        else
        {
            SetPosition(position, false);
        }
    }

    public void StopAnimating(bool enableDrag = true)
    {
        // Enabling first also ends the FollowTargetRoutine loop, which runs only while the
        // component is disabled.
        enabled = enableDrag;
        animateCameraCoroutine.Stop();
    }

    public void ResetZoom()
    {
        SetZoom(cameraInitialPosition.z);
    }

    protected virtual void Update()
    {
        // Checked before the touch-count branches, so lifting the second finger ends the pinch
        // even while one finger remains.
        if (zooming)
        {
            if (input.TouchCount < 2 || input.IsTouchEnd(input.GetTouch(1)))
            {
                OnZoomEnd();
            }
        }

        if (input.TouchCount == 1)
        {
            var touch0 = input.GetTouch(0);
            if (input.IsTouchStart(touch0) && IsTouchValid(touch0))
            {
                OnPress(touch0.position);
            }
            else if (dragging && input.IsTouching(touch0))
            {
                FollowPointer(touch0.position);
            }
            return;
        }
        if (input.TouchCount == 2)
        {
            var touch0 = input.GetTouch(0);
            var touch1 = input.GetTouch(1);

            if (input.IsTouchStart(touch1) && IsTouchValid(touch0) && IsTouchValid(touch1))
            {
                OnZoomStart(touch0.position, touch1.position);
            }
            else if (zooming && input.IsTouching(touch0) && input.IsTouching(touch1))
            {
                HandleZoom(touch0.position, touch1.position);
            }
            return;
        }
        else
        {
            // Covers zero or more than two touches. With no touches, the touch handler returns a
            // Canceled placeholder that counts as an end, so release fires on that frame and
            // inertia runs afterwards.
            if (dragging && input.IsTouchEnd(input.GetTouch(0)))
            {
                OnRelease();
            }
            Inertia();
            return;
        }
    }

    private void HandleZoom(Vector2 touch0, Vector2 touch1)
    {
        // Uses squared distances, so zoom speed grows with finger separation; spreading the
        // fingers raises the local z.
        var currentDistance = (touch0 - touch1).sqrMagnitude;
        var distance = currentDistance - lastZoomDistance;

        SetZoom(CurrentZoom + (distance * zoomSensitivity));

        lastZoomPosition = CurrentZoom;
        lastZoomDistance = currentDistance;
    }

    protected virtual void OnRelease()
    {
        var deltaTime = Time.deltaTime;

        // Velocity is the last follow step divided by this frame's delta. Example: a last step of
        // 0.2 units with deltaTime 0.016 gives 12.5 units per second.
        releaseVelocity.x = (transform.position.x - lastDragPosition.x) / deltaTime;
        releaseVelocity.z = (transform.position.z - lastDragPosition.z) / deltaTime;
        dragOrigin = Vector3.zero;
        dragging = false;
    }

    protected virtual void OnPress(Vector3 touchPos)
    {
        lastDragPosition = transform.position;
        releaseVelocity = Vector3.zero;
        // The ground point under the finger at press; FollowPointer keeps this point under the
        // finger.
        dragOrigin = GetTouchWorldPosition(touchPos);
        dragging = true;
    }

    protected virtual void OnZoomStart(Vector3 touch0, Vector3 touch1)
    {
        lastZoomDistance = (touch0 - touch1).sqrMagnitude;
        zooming = true;
    }

    protected virtual void OnZoomEnd()
    {
        // Clearing dragging means the finger left on screen after a pinch must press again before
        // dragging resumes.
        dragging = false;
        zooming = false;
    }

    private void FollowPointer(Vector3 touchPos)
    {
        Vector3 pointA = GetTouchWorldPosition(touchPos);

        // Moving the rig by the origin minus the current ground hit cancels the finger's motion
        // over the ground.
        Vector3 diff = dragOrigin - pointA;

        lastDragPosition = transform.position;

        var newCameraPosition = transform.position + diff;
        // Without bounds, the move is not clamped.
        transform.position = Bounds?.SafeArea.Clamp(newCameraPosition) ?? newCameraPosition;
    }

    protected virtual void Inertia()
    {
        if (releaseVelocity == Vector3.zero)
            return;

        transform.Translate(releaseVelocity * Time.deltaTime, Space.World);
        // Friction applies per frame rather than per second, so at 0.9 the velocity falls to about
        // 35% after ten frames, whatever the frame time.
        releaseVelocity *= friction;
        transform.position = Bounds?.SafeArea.Clamp(transform.position) ?? transform.position;
    }

    protected bool IsTouchValid(Touch touch)
    {
        bool LayerMaskContains(int inputLayer)
        {
            // True when the layer's bit is already in the mask. Example: if UI is layer 5 the mask
            // is 32; layer 5 gives 32 | 32 == 32 and is blocked, while layer 0 gives 33 and is
            // allowed.
            return BlockingLayer == (BlockingLayer | 1 << inputLayer);
        }

        if (inputModule == null)
        {
            // Looked up again on each call until found, then cached; while the current module is
            // not that type, every touch is rejected.
            inputModule = EventSystem.current.currentInputModule as LormeroInputModule;

            if (inputModule == null)
            {
                return false;
            }
        }

        var eventData = inputModule.GetTouchEventData(touch, out _, out _);
        var layer = eventData?.pointerEnter?.layer;

        // A touch is valid when it is over nothing, or over an object whose layer is outside the
        // blocking mask.
        return !(layer != null && LayerMaskContains(layer.Value));
    }

    protected virtual void SetCameraBlockingLayer()
    {
        BlockingLayer = LayerMask.GetMask(new string[] { "UI" });
    }

    public IEnumerator AnimateToPositionRoutine(Vector3 targetPosition, float? zoom, bool enableDragOnEnd = true, float duration = 0.5f)
    {
        // Disabling stops Update, so touch input cannot move the rig during the animation.
        enabled = false;
        var startPosition = transform.position;
        var startZoom = Camera.transform.localPosition;

        // With no zoom given, the animation returns to the last pinch zoom.
        var targetZoom = new Vector3(0, 0, zoom ?? lastZoomPosition);

        // A duration of zero makes the step infinite, so only the t = 0 frame runs before the
        // snap.
        for (float t = 0; t < 1; t += Time.deltaTime / duration)
        {
            transform.position = Mathfx.Hermite(startPosition, targetPosition, t);
            Camera.transform.localPosition = Mathfx.Hermite(startZoom, targetZoom, t);
            yield return null;
        }

        // Snaps to the exact target because the loop stops before t reaches 1.
        transform.position = targetPosition;
        enabled = enableDragOnEnd;
    }

    private IEnumerator FollowTargetRoutine(Transform target, float smoothTime)
    {
        var vel = Vector3.zero;
        enabled = false;
        // Ends when the component is re-enabled or the target is destroyed.
        while (!enabled && target != null)
        {
            transform.position = Vector3.SmoothDamp(transform.position, target.position, ref vel, smoothTime, float.PositiveInfinity, Time.deltaTime);

            yield return Yielder.WaitEndOfFrame;
        }
    }

    private Vector3 GetTouchWorldPosition(Vector3 sourcePos)
    {
        Ray ray = camera.ScreenPointToRay(sourcePos);

        if (ground.Raycast(ray, out var distance))
        {
            return ray.GetPoint(distance);
        }

        // Falls back to the rig's own position when the ray misses the plane.
        return transform.position;
    }
}
