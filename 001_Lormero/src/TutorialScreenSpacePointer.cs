/*
 * Places a UI pointer over a RectTransform on a chosen canvas, with an optional rotation; the
 * back-button variant rotates it 270 degrees about Z.
 */
using Zaldetro.MonoBehaviour;
using UnityEngine;
using UnityEngine.UI;

public class TutorialScreenSpacePointer : TutorialPointer
{
    [SerializeField] GameObject pointer;

    public void PlacePointerOverBackButton(RectTransform target, CanvasId canvasId)
    {
        PlacePointer(target, Quaternion.Euler(0, 0, 270), canvasId);
    }

    public void PlacePointer(RectTransform target, CanvasId canvasId)
    {
        PlacePointer(target, Quaternion.identity, canvasId);
    }

    public void PlacePointer(RectTransform target, Quaternion rotation, CanvasId canvasId)
    {
        GetComponent<CanvasSortingOrder>().CanvasId = canvasId;

        Image renderer = GetComponentInChildren<Image>();
        // The image stays hidden until the delayed move two frames later, so the pointer is not
        // drawn at its old spot or rotation.
        renderer.enabled = false;

        GameSession.Current.CoroutineRunner.DelayCall(new WaitFrames(2), () =>
        {
            pointer.transform.position = target.transform.position;
            pointer.transform.localRotation = rotation;
            renderer.enabled = true;
        });
    }
}
