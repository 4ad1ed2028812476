/*
 * Saved state of the active step in a linear tutorial sequence; StepIndex is its position in
 * config.StepSequences.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class SequenceTutorialStepData : TutorialStepData
{
    [JsonProperty]
    public int StepIndex { get; set; }

    /// <summary>
    /// Used for a fresh sequence; StepIndex defaults to 0, the first configured step.
    /// </summary>
    public SequenceTutorialStepData()
    {
    }

    [JsonConstructor]
    public SequenceTutorialStepData(int stepIndex, TutorialStepId stepId, int substep, bool completed) : base(stepId,
        substep, completed)
    {
        StepIndex = stepIndex;
    }
}
