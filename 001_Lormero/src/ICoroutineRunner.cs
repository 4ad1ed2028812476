/*
 * Starts and stops Unity coroutines, matching the MonoBehaviour coroutine methods.
 */
using System.Collections;
using UnityEngine;

public interface ICoroutineRunner
{
    Coroutine StartCoroutine(IEnumerator routine);
    void StopCoroutine(Coroutine routine);
    void StopAllCoroutines();
}
