/*
 * Provides a lazily created MonoBehaviour that persists across scenes, so code without its own
 * component can run coroutines and delayed calls. Instance builds the host object on first access.
 * The static helpers route through it, and the explicit ICoroutineRunner members forward to
 * Unity's coroutine methods.
 */
using System;
using System.Collections;
using UnityEngine;
using Lormero.Ads.Utils;

public class CoroutineRunner : MonoBehaviour, ICoroutineRunner
{
    private static CoroutineRunner instance;

    public static CoroutineRunner Instance
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject("Coroutine Runner");
                instance = go.AddComponent<CoroutineRunner>();
                // Keeps the runner, and the coroutines on it, alive across scene loads.
                DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    public static void DelayCall(YieldInstruction yieldInstruction, Action action) => 
        MonoBehaviourExtensions.DelayCall(Instance, yieldInstruction, action);
    
    public static void DelayCallByFrames(int frameCount, Action action) => MonoBehaviourExtensions.DelayCallByFrames(Instance, frameCount, action);

    Coroutine ICoroutineRunner.StartCoroutine(IEnumerator routine) => StartCoroutine(routine);

    void ICoroutineRunner.StopCoroutine(Coroutine routine) => StopCoroutine(routine);

    void ICoroutineRunner.StopAllCoroutines() => StopAllCoroutines();
}
