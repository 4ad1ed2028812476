/*
 * Declares the coroutine start and stop calls that a MonoBehaviour such as AdUnitTestButton
 * provides.
 */
using System.Collections;
using UnityEngine;

namespace Lormero.Ads.Utils
{
    public interface ICoroutineRunner
    {
        Coroutine StartCoroutine(IEnumerator routine);
        void      StopCoroutine(Coroutine      routine);
        void      StopAllCoroutines();
    }
}
