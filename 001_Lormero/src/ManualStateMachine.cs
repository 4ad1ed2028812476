/*
 * The T components under a root, inactive ones included, are collected once by Setup. ChangeState
 * shows the first state of the requested type and hides the object of each other state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Switches between state components found under a root: only the active state's object is shown.
/// </summary>
public class ManualStateMachine<T> where T : MonoBehaviour
{
    private T[] states = new T[0];

    public IReadOnlyList<T> States => states;
    public T ActiveState { get; private set; }
    public bool Initialized { get; private set; }

    public void Setup(Transform root)
    {
        states = root.GetComponentsInChildren<T>(true);
        Initialized = true;
    }

    /// <summary>
    /// First throws when no state of that type exists, including before Setup, when the list is
    /// empty.
    /// </summary>
    public TState GetState<TState>() where TState : T => states.OfType<TState>().First();

    public TState ChangeState<TState>() where TState : T
    {
        var state = GetState<TState>();
        foreach (var other in states)
        {
            other.gameObject.SetActive(other == state);
        }

        ActiveState = state;
        return state;
    }
}
