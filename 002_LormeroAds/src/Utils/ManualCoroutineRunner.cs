/*
 * Test runner that keeps only the most recently started routine and advances it by hand instead of
 * once per frame. MoveNext steps one yield. MoveToEnd runs the routine to completion, descending
 * into any yielded IEnumerator, and passes over other yielded values such as WaitForSeconds
 * without waiting.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Lormero.Ads.Utils
{
    public class ManualCoroutineRunner : ICoroutineRunner, IEnumerator
    {
        private IEnumerator routine;

        public bool IsRunning => routine != null;
        public object Current => routine.Current;
        public Func<bool> MoveToEndBreakFunc { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            this.routine = routine;
            // Returns a null handle. StopCoroutine ignores its argument and clears the stored
            // routine.
            return null;
        }

        public void MoveToEnd()
        {
            while (routine.MoveNext())
            {
                MoveToEnd(routine.Current as IEnumerator);
            }
        }

        private void MoveToEnd(IEnumerator current)
        {
            while (current != null && current.MoveNext())
            {
                // Checked only after each nested step. Returning true abandons that nested
                // enumerator, and the outer loop in MoveToEnd() carries on.
                if (MoveToEndBreakFunc != null && MoveToEndBreakFunc())
                {
                    return;
                }

                // Reads the current enumerator's own Current, so each nested enumerator it yields
                // is descended into.
                var next = current.Current as IEnumerator;
                if (next != current)
                {
                    MoveToEnd(next);
                }
            }
        }

        public bool MoveNext()
        {
            return routine?.MoveNext() ?? false;
        }

        public void StopAllCoroutines()
        {
            // nop
        }

        public void StopCoroutine(Coroutine routine)
        {
            this.routine = null;
        }

        public void Reset()
        {
            routine.Reset();
        }
    }
}
