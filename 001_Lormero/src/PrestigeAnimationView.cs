/*
 * Plays a prestige camera animation with the main camera off and input blocked. It then moves the
 * main camera to where the animated camera ended, restores both and destroys itself. It can run as
 * a coroutine driven by the caller, or start itself with a completion callback.
 */
using System.Collections;
using UnityEngine;

public class PrestigeAnimationView : MonoBehaviour
{
    [SerializeField] private Animator cameraAnimator;

    public IEnumerator PlayRoutine(CameraDrag mainCamera, FullscreenRaycastBlocker raycastBlocker)
     => PrestigeAnimationRoutine(mainCamera, raycastBlocker, null);

    public void Play(CameraDrag mainCamera, System.Action onComplete, FullscreenRaycastBlocker raycastBlocker) 
    {
        StartCoroutine(PrestigeAnimationRoutine(mainCamera, raycastBlocker, onComplete));
    }

    private IEnumerator PrestigeAnimationRoutine(CameraDrag mainCamera, FullscreenRaycastBlocker raycastBlocker, System.Action onComplete)
    {
        mainCamera.Camera.enabled = false;
        raycastBlocker.Enable(true);

        yield return cameraAnimator.PlayAndAndWait("camera-prestige");

        mainCamera.transform.position = cameraAnimator.transform.position;
        mainCamera.Camera.enabled = true;
        raycastBlocker.Disable();
        onComplete?.Invoke();

        Destroy(gameObject);
    }
}
