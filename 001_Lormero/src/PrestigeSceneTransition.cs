/*
 * Extends the fade-to-black transition with a text label naming a map, set by Setup. Each fade
 * call first runs the base fade on the screen image. It then starts a second routine on this
 * class's own UniqueCoroutine, which plays the same-named clip on the text animator, so image and
 * text animate side by side. Both routines are skipped when the object is inactive.
 */
using System;
using System.Collections;
using I2.Loc;
using Lormero;
using TMPro;
using UnityEngine;

public class PrestigeSceneTransition : FadeToBlackSceneTransition
{
	[SerializeField]
	private TextMeshProUGUI text;

	[SerializeField]
	private Animator textAnimator;

	private readonly LocalizedText transitionText = new LocalizedText("{0}");

	private readonly UniqueCoroutine fadeRoutine = new UniqueCoroutine();

	protected override void Awake()
	{
		base.Awake();
		fadeRoutine.Setup(this);
	}

	public void Setup(MapId map)
	{
		text.text = transitionText.Format(map.ToLocalizedString());
	}

	public override void FadeIn(Action onFade = null)
	{
		base.FadeIn(onFade);
		if (base.isActiveAndEnabled)
		{
			fadeRoutine.Start(FadeInRoutine());
		}
	}

	private IEnumerator FadeInRoutine()
	{
		yield return textAnimator.PlayAndDisable("fadeIn");
	}

	public override void FadeOut(float fadeOutDelay)
	{
		base.FadeOut(fadeOutDelay);
		if (base.isActiveAndEnabled)
		{
			fadeRoutine.Start(FadeOutRoutine(fadeOutDelay));
		}
	}

	private IEnumerator FadeOutRoutine(float fadeOutDelay)
	{
		yield return new WaitForSeconds(fadeOutDelay);
		yield return textAnimator.PlayAndDisable("fadeOut");
	}
}
