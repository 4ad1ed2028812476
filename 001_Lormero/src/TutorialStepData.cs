/*
 * Saved progress for one tutorial step: its id, a substep counter and whether it is completed. The
 * JSON constructor restores all three fields. The parameterless constructor leaves the defaults
 * for the caller to set.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class TutorialStepData
{
    [JsonProperty]
    public TutorialStepId StepId { get; set; }

    [JsonProperty]
    public int Substep { get; set; }

    [JsonProperty]
    public bool Completed { get; set; }

    public TutorialStepData()
    {
    }

    [JsonConstructor]
    public TutorialStepData(TutorialStepId stepId, int substep, bool completed)
    {
        StepId = stepId;
        Substep = substep;
        Completed = completed;
    }
}
