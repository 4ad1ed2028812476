/*
 * Covers the screen with an image whose alpha is either set at once or animated by fadeIn and
 * fadeOut animator clips. Both fades run through one UniqueCoroutine, which Awake sets up and
 * which must exist before either fade is called. Showing changes when a fade is requested, not
 * when it finishes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FadeToBlackSceneTransition : MonoBehaviour, ICoroutineRunner
{
	[SerializeField]
	private Image fadeImage;

	[SerializeField]
	private Animator animator;

	private readonly UniqueCoroutine fadeRoutine = new UniqueCoroutine();

	public bool Showing { get; private set; }

	protected virtual void Awake()
	{
		fadeRoutine.Setup(this);
	}

	public void SetBlackScreen(bool active)
	{
		Showing = active;
		// The image is re-enabled here because StopAll disables it. Only alpha changes, so the
		// image keeps its tint.
		fadeImage.enabled = true;
		Color color = fadeImage.color;
		fadeImage.color = new Color(color.r, color.g, color.b, active ? 1 : 0);
	}

	public virtual void FadeIn(Action onFade = null)
	{
		// When the object is inactive nothing happens, not even the Showing change, because Unity
		// cannot start a coroutine then.
		if (base.isActiveAndEnabled)
		{
			Showing = true;
			fadeRoutine.Start(FadeInRoutine(onFade));
		}
	}

	private IEnumerator FadeInRoutine(Action onFade)
	{
		yield return animator.PlayAndDisable("fadeIn");
		// onFade runs only after the fade-in clip has finished.
		onFade?.Invoke();
	}

	public virtual void FadeOut(float fadeOutDelay)
	{
		if (base.isActiveAndEnabled)
		{
			Showing = false;
			fadeRoutine.Start(FadeOutRoutine(fadeOutDelay));
		}
	}

	private IEnumerator FadeOutRoutine(float fadeOutDelay)
	{
		yield return new WaitForSeconds(fadeOutDelay);
		yield return animator.PlayAndDisable("fadeOut");
	}

	public void StopAll()
	{
		fadeImage.enabled = false;
	}
}
