/*
 * Plays the guest bus's arrival and departure as coroutines. Each raises OnPlayBusSound with the
 * bus's own AudioSource, so listeners decide what to play. It then plays the animator state and
 * raises OnArrive or OnLeft only after the yielded animation call returns.
 */
using System;
using System.Collections;
using Lormero.Utils;
using UnityEngine;

/// <summary>
/// The bus bringing extra guests: it drives in, waits while they step off, then drives away.
/// </summary>
public class GuestsTransportView : PoolableObject, ICoroutineRunner
{
    private const string ENTER_ANIMATION = "Enter";
    private const string LEAVE_ANIMATION = "Leave";

    [SerializeField] private Animator animator;
    [SerializeField] private AudioSource audioSource;

    public event Action OnArrive;
    public event Action OnLeft;
    public event Action<AudioSource> OnPlayBusSound;

    public void Enter() => StartCoroutine(EnterRoutine());
    public void Leave() => StartCoroutine(LeaveRoutine());

    private IEnumerator EnterRoutine()
    {
        OnPlayBusSound?.Invoke(audioSource);
        // OnArrive waits on this yield, so listeners are told of arrival only after the enter
        // animation's wait ends.
        yield return animator.PlayAndAndWait(ENTER_ANIMATION);
        OnArrive?.Invoke();
    }

    private IEnumerator LeaveRoutine()
    {
        OnPlayBusSound?.Invoke(audioSource);
        yield return animator.PlayAndAndWait(LEAVE_ANIMATION);
        OnLeft?.Invoke();
    }
}
