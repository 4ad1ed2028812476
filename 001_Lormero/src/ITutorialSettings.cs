/*
 * Tutorial settings holding an array of step settings and an update event.
 */
using System;

public interface ITutorialSettings {
    event Action OnUpdate;

    TutorialStepSettings[] StepSettings { get; }
}
