using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action after a wait, on a MonoBehaviour or any other coroutine runner.
/// </summary>
public static class CoroutineRunnerExtensions
{
    public static void DelayCall<T>(this T monoBehaviour, float delaySeconds, Action action) where T : MonoBehaviour =>
        monoBehaviour.StartCoroutine(DelayedCall(new WaitForSeconds(delaySeconds), action));

    public static void DelayCall<T>(this T monoBehaviour, object yieldInstruction, Action action) where T : MonoBehaviour =>
        monoBehaviour.StartCoroutine(DelayedCall(yieldInstruction, action));

    public static void DelayCall(this ICoroutineRunner runner, float delaySeconds, Action action) =>
        runner.StartCoroutine(DelayedCall(new WaitForSeconds(delaySeconds), action));

    /// <summary>
    /// A null instruction waits one frame.
    /// </summary>
    public static void DelayCall(this ICoroutineRunner runner, object yieldInstruction, Action action) =>
        runner.StartCoroutine(DelayedCall(yieldInstruction, action));

    private static IEnumerator DelayedCall(object yieldInstruction, Action action)
    {
        yield return yieldInstruction;
        action.Invoke();
    }
}
