/*
 * Coroutine helpers for MonoBehaviour. Each delayed call starts a coroutine on the given component
 * that waits and then invokes the action, so the call lives only as long as that component's
 * coroutines do. Nothing is returned, so a pending call cannot be cancelled on its own.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Lormero.Ads.Utils
{
    public static class MonoBehaviourExtensions
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void SetActive(this MonoBehaviour monoBehaviour, bool active)
        {
            monoBehaviour.gameObject.SetActive(active);
        }


        public static void DelayCall(this MonoBehaviour monoBehaviour, float delaySeconds, Action action)
        {
            // A new WaitForSeconds is built for each call.
            monoBehaviour.StartCoroutine(DelayedCallRunner(new WaitForSeconds(seconds: delaySeconds), action));
        }

        public static void DelayCall(this MonoBehaviour monoBehaviour, object yieldInstruction, Action action)
        {
            monoBehaviour.StartCoroutine(DelayedCallRunner(yieldInstruction, action));
        }


        public static void DelayCallByFrames(this MonoBehaviour monoBehaviour, int frameCount, Action action)
        {
            monoBehaviour.StartCoroutine(DelayedFramesRunner(frameCount, action));
        }


        public static IEnumerator DelayedCallRunner(object yieldInstruction, Action action)
        {
            yield return yieldInstruction;
            action.Invoke();
        }


        static IEnumerator DelayedFramesRunner(int frameCount, Action action)
        {
            // With frameCount 3, the loop yields three nulls and the action runs on the third
            // frame after the start. A frameCount of 0 or less runs the action during
            // StartCoroutine, with no wait.
            for (int i = 0; i < frameCount; i++)
            {
                yield return null;
            }
            action.Invoke();
        }
    }
}
