/*
 * Gives the ad code a scene-independent object to run coroutines on. Instance creates a GameObject
 * on first access and keeps it across scene loads. The ICoroutineRunner members are implemented
 * explicitly and forward to the MonoBehaviour methods, and the static helpers run their delayed
 * calls on the same instance.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Lormero.Ads.Utils
{
    public class CoroutineRunner : MonoBehaviour, ICoroutineRunner
    {
        static CoroutineRunner instance;
        public static CoroutineRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("AdManager-CoroutineRunner").AddComponent<CoroutineRunner>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }

        Coroutine ICoroutineRunner.StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        void ICoroutineRunner.StopCoroutine(Coroutine routine)
        {
            StopCoroutine(routine);
        }

        void ICoroutineRunner.StopAllCoroutines()
        {
            StopAllCoroutines();
        }

        public static void DelayCall(YieldInstruction yieldInstruction, Action action)
        {
            // The cast picks the object overload, which yields the given instruction unchanged.
            MonoBehaviourExtensions.DelayCall(Instance, (object)yieldInstruction, action);
        }

        public static void DelayCallByFrames(int frameCount, Action action)
        {
            MonoBehaviourExtensions.DelayCallByFrames(Instance, frameCount, action);
        }
    }
}
