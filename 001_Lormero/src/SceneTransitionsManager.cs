/*
 * Holds the transition canvas and its two transition components. SetCamera points the canvas at a
 * camera and sets its plane one unit beyond the near clip plane, so the canvas is not clipped.
 */
using UnityEngine;

public class SceneTransitionsManager : MonoBehaviour, ICoroutineRunner
{
	[SerializeField]
	private Canvas canvas;

	[SerializeField]
	private PrestigeSceneTransition prestigeSceneTransition;

	[SerializeField]
	private FadeToBlackSceneTransition fadeToBlackSceneTransition;

	public FadeToBlackSceneTransition FadeToBlackSceneTransition => fadeToBlackSceneTransition;

	public PrestigeSceneTransition PrestigeSceneTransition => prestigeSceneTransition;

	public void SetCamera(Camera camera)
	{
		canvas.worldCamera = camera;
		canvas.planeDistance = camera.nearClipPlane + 1f;
	}
}
