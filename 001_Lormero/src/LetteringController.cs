/*
 * Keeps a set of lettering animators in lockstep. Once views are given, one coroutine loops
 * forever: each round it picks a random clip, usually from the main clips but sometimes from the
 * secondary ones, and plays that clip by name on every non-null view. It then waits for the clip's
 * length before the next round. Both clip lists come from the first view's controllers, so every
 * view needs states with the same names.
 */
using System.Collections;
using UnityEngine;

public class LetteringController
{
	private const float SECONDARY_SHOW_CHANCE = 0.05f;

	private LetteringView[] views;
	private AnimationClip[] mainClips;
	private AnimationClip[] secondaryClips;
	private readonly UniqueCoroutine animationRoutine;

	public LetteringController(ICoroutineRunner runner)
	{
		animationRoutine = new UniqueCoroutine(runner);
	}

	public void SetViews(LetteringView[] views)
	{
		this.views = views;

		if (views.Length == 0)
		{
			return;
		}

		mainClips = views[0].MainRuntimeAnimatorController.animationClips;
		secondaryClips = views[0].SecondaryRuntimeAnimatorController.animationClips;
		PlayRandomAnimation();
	}

	private void PlayRandomAnimation()
	{
		if (views.Length == 0)
		{
			return;
		}

		animationRoutine.Start(Animate());
	}

	private IEnumerator Animate()
	{
		while (true)
		{
			// Random.value lies in [0,1], so a value below 0.05 (about one round in twenty) picks
			// a secondary clip.
			var main = Random.value >= SECONDARY_SHOW_CHANCE;
			var clip = main ? mainClips.Random() : secondaryClips.Random();

			for (int i = 0; i < views.Length; i++)
			{
				var view = views[i];

				if (view == null)
				{
					continue;
				}

				// The controller must be swapped before Play so the clip's name resolves against
				// the chosen controller.
				if (main)
				{
					view.SetMainAnimator();
				}
				else
				{
					view.SetSecondaryAnimator();
				}

				view.Animator.Play(clip.name);
			}

			yield return new WaitForSeconds(clip.length);
		}
	}
}
