/*
 * Unity component that holds one Animator and two controllers. LetteringController reads clip
 * lists from these controllers and swaps one of them into the animator before playing a clip by
 * name.
 */
using UnityEngine;

public class LetteringView : MonoBehaviour
{
	[SerializeField]
	private Animator animator = default;
	[SerializeField]
	private RuntimeAnimatorController mainRuntimeAnimatorController = default;
	[SerializeField]
	private RuntimeAnimatorController secondaryRuntimeAnimatorController = default;

	public Animator Animator => animator;
	public RuntimeAnimatorController MainRuntimeAnimatorController => mainRuntimeAnimatorController;
	public RuntimeAnimatorController SecondaryRuntimeAnimatorController => secondaryRuntimeAnimatorController;

	/// <summary>
	/// After the swap, Animator.Play finds states only in the controller set here.
	/// </summary>
	public void SetMainAnimator()
	{
		animator.runtimeAnimatorController = mainRuntimeAnimatorController;
	}

	public void SetSecondaryAnimator()
	{
		animator.runtimeAnimatorController = secondaryRuntimeAnimatorController;
	}
}
