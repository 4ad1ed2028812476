/*
 * Tutorial sequence with a completion flag and event, and per-step queries for whether a step was
 * triggered, is in progress or is complete.
 */
using System;

public interface ITutorialSequence {
    event Action OnSequenceComplete;
    
    bool Completed { get; }

    bool WasStepTriggered(TutorialStepId identifier);

    bool IsStepComplete(TutorialStepId identifier);

    bool IsStepInProgress(TutorialStepId stepId);
}
