/*
 * Previous and next arrows step through the elements a derived class supplies and report the
 * neighbour of the current element through OnTargetChanged, leaving it to listeners to make that
 * neighbour current. The derived class must call Setup before the first click, because Cycle reads
 * both delegates and the equality on every click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Previous and next arrows that cycle through the possible elements, starting from the current
/// one, and report the new target.
/// </summary>
public abstract class CyclicSelectionUI<T> : MonoBehaviour
{
    public delegate bool EqualityDelegate(T a, T b);

    [SerializeField] private ButtonBehaviourUI previousButton;
    [SerializeField] private ButtonBehaviourUI nextButton;

    protected Func<IEnumerable<T>> getPossibleElementsFn;
    protected Func<T> getCurrentElementFn;
    private EqualityDelegate equals;

    public event Action<T> OnTargetChanged;

    protected virtual void Awake()
    {
        previousButton.OnDelayedClick.AddListener(SelectPrevious);
        nextButton.OnDelayedClick.AddListener(SelectNext);
    }

    protected void Setup(Func<IEnumerable<T>> possibleElementsFn, Func<T> currentElementFn, EqualityDelegate equals)
    {
        getPossibleElementsFn = possibleElementsFn;
        getCurrentElementFn = currentElementFn;
        this.equals = equals;
    }

    public void SetArrowsActive(bool active)
    {
        previousButton.SetActive(active);
        nextButton.SetActive(active);
    }

    private void SelectPrevious() => Cycle(-1);

    private void SelectNext() => Cycle(1);

    private void Cycle(int step)
    {
        // The possible elements are read again on each click, so the cycle follows changes to
        // them; with none, no event is raised.
        var elements = getPossibleElementsFn().ToList();
        if (elements.Count == 0)
        {
            return;
        }

        T current = getCurrentElementFn();
        int index = elements.FindIndex(x => equals(x, current));
        // An unknown current element starts the cycle from the first element.
        int next = index < 0 ? 0 : (index + step + elements.Count) % elements.Count;
        // Adding Count keeps the sum non-negative: with 3 elements and the current one at index 0,
        // previous gives (0 - 1 + 3) % 3 = 2, the last element.
        OnTargetChanged?.Invoke(elements[next]);
    }
}
