/*
 * Settings holding a production multiplier with an update event.
 */
using System;

public interface IIncomeGenerationSettings
{
    event Action OnUpdate;
    float ProductionMultiplier { get; }
}
