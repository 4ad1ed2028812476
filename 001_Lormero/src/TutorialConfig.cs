/*
 * Holds serialized step id arrays for the main tutorial sequence and for dynamic steps.
 */
using UnityEngine;

public class TutorialConfig : ResourcesDatabase<TutorialConfig>
{
    [SerializeField] TutorialStepId[] mainSequence;
    [SerializeField] TutorialStepId[] dynamicSteps;

    public TutorialStepId[] StepSequences => mainSequence;
    public TutorialStepId[] DynamicSteps => dynamicSteps;
}
