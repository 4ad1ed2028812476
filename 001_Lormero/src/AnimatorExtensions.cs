using System.Collections;
using UnityEngine;

public static class AnimatorExtensions
{
    /// <summary>
    /// Plays the state from its start and waits until it has run its length.
    /// </summary>
    public static IEnumerator PlayAndAndWait(this Animator animator, string stateName)
    {
        animator.enabled = true;
        animator.Play(stateName, 0, 0f);
        yield return null;
        yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
    }

    /// <summary>
    /// As PlayAndAndWait, then turns the animator off so the last frame stays.
    /// </summary>
    public static IEnumerator PlayAndDisable(this Animator animator, string stateName)
    {
        yield return animator.PlayAndAndWait(stateName);
        animator.enabled = false;
    }
}
