using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Class removes actual coroutine execution and moves its execution to manual calls of
/// MoveToEnd or MoveNext methods.
/// </summary>
public class ManualCoroutineRunner : ICoroutineRunner, IEnumerator
{
    private IEnumerator routine;

    public bool IsRunning => routine != null;
    public object Current => routine.Current;
    public Func<bool> MoveToEndBreakFunc { get; set; }
    /// <summary>
    /// The routine is not advanced here; it only moves on MoveNext or MoveToEnd, and the returned
    /// handle is always null.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        this.routine = routine;
        return null;
    }

    /// <summary>
    /// Runs the outer routine to completion without waiting; yielded WaitForSeconds and null values
    /// are simply skipped.
    /// </summary>
    public void MoveToEnd()
    {
        while (routine.MoveNext())
        {
            MoveToEnd(routine.Current as IEnumerator);
        }
    }

    /// <summary>
    /// Drains nested enumerators depth-first; MoveToEndBreakFunc is checked after every inner step
    /// and only ends the current nesting level.
    /// </summary>
    private void MoveToEnd(IEnumerator current)
    {
        // If current is null, its a yield return null.
        // This should be skipped, since manual runner has no concept of awaiting for next frame.
        while (current != null && current.MoveNext())
        {
            if (MoveToEndBreakFunc != null && MoveToEndBreakFunc())
            {
                return;
            }
            
            var inner = current.Current as IEnumerator;
            if (inner != current)
                MoveToEnd(inner);
        }
    }

    public bool MoveNext()
    {
        return routine?.MoveNext() ?? false;
    }

    public void StopAllCoroutines()
    {
    }

    /// <summary>
    /// The argument is ignored; whatever routine is held is dropped.
    /// </summary>
    public void StopCoroutine(Coroutine routine)
    {
        this.routine = null;
    }

    public void Reset()
    {
        routine.Reset();
    }
}
