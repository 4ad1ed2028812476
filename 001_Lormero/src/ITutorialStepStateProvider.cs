/*
 * Answers whether a tutorial step was triggered, is in progress or is complete, and signals each
 * completed step.
 */
using System;

public interface ITutorialStepStateProvider {
    event Action<TutorialStepId> OnStepCompleted;
    bool WasStepTriggered(TutorialStepId id);
    bool IsStepInProgress(TutorialStepId id);
    bool IsStepComplete(TutorialStepId id);
}
