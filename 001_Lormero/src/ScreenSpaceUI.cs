/*
 * On Awake, binds the attached canvas to the session's active camera, one unit beyond that
 * camera's near clip plane.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class ScreenSpaceUI : MonoBehaviour
{
	private void Awake()
	{
		Canvas component = GetComponent<Canvas>();
		component.worldCamera = GameSession.Current.CameraManager.ActiveCamera.Camera;
		component.planeDistance = component.worldCamera.nearClipPlane + 1f;
	}
}
