using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AttractionSelectionUI : CyclicSelectionUI<WorkstationId>
{
    [SerializeField] private AttractionSelectionElementUI[] elements;

    private Color unlockedSelection;
    private Color lockedSelection;

    public void Initialize(IReadOnlyList<WorkstationId> availableAttractions,
        System.Func<WorkstationId> currentElementFn)
    {
        // Attractions are wrapped in a lambda, so later reads see the list as it is then.
        Setup(() => availableAttractions, currentElementFn, new EqualityDelegate(Equals));

        SetupElements();

        // Re-evaluates after every cycle so highlights follow the new target.
        OnTargetChanged += EvaluateState;
    }

    public void EvaluateState()
    {
        var current = getCurrentElementFn();

        // Elements are rebuilt first so ids and colours are current before comparing.
        SetupElements();
        foreach (var element in elements)
            element.EvaluateState(current == element.Id);
    }

    /// <summary>
    /// Only stored; elements get the colours on the next SetupElements.
    /// </summary>
    public void SetColors(Color unlockedSelection, Color lockedSelection)
    {
        this.unlockedSelection = unlockedSelection;
        this.lockedSelection = lockedSelection;
    }

    private void SetupElements()
    {
        var possibleElements = getPossibleElementsFn();
        for (int i = 0; i < elements.Length; i++)
        {
            //NOTE if there are not enough poss elements,
            //then the last few will be empty - that means special "locked" selected
            elements[i].Setup(possibleElements.ElementAtOrDefault(i));
            elements[i].SetColors(unlockedSelection, lockedSelection);
        }
    }

    //NOTE external signature must NOT be parameterized (to be attachable to events)
    private void EvaluateState(WorkstationId _) => EvaluateState();

    private bool Equals(WorkstationId a, WorkstationId b) => a == b;
}
