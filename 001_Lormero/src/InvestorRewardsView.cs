/*
 * A clickable world object that plays enter and exit animations on a target, which stays hidden
 * until the enter animation starts. The exit routine waits for the Exit state to finish before
 * hiding the target again. GetEnterAnimationLength finds the enter clip by name, and First throws
 * if the controller has no such clip.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class InvestorRewardsView : WorldClickable, ICoroutineRunner
{
	private const string ENTER_ANIMATION_CLIP = "vip_boat_master_enter";

	private const string ENTER_ANIMATION = "Enter";
	private const string EXIT_ANIMATION = "Exit";

	[SerializeField] private Animator animator;

	[SerializeField] private GameObject target;

	private void Awake()
	{
		target.SetActive(false);
	}

	public float GetEnterAnimationLength()
	{
		return animator.runtimeAnimatorController.animationClips.First(x => x.name == ENTER_ANIMATION_CLIP)
			.length;
	}

	public void PlayEnterAnimation()
	{
		target.SetActive(true);
		animator.enabled = true;
		animator.Play(ENTER_ANIMATION);
	}

	public void PlayExitAnimation()
	{
		if (gameObject != null)
		{
			StartCoroutine(ExitRoutine());
		}
	}

	private IEnumerator ExitRoutine()
	{
		yield return animator.PlayAndAndWait(EXIT_ANIMATION);
		target.SetActive(false);
	}
}
