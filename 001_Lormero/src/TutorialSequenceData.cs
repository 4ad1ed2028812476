/*
 * Saved state of the linear sequence: the active step and whether every step is done. The
 * parameterless constructor starts at step index 0. The JSON constructor takes ActiveStep as
 * given, even null, and TutorialSequence.Initialize then replaces it.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class TutorialSequenceData
{
    [JsonProperty]
    public SequenceTutorialStepData ActiveStep { get; set; }

    [JsonProperty]
    public bool Completed { get; set; }

    public TutorialSequenceData()
    {
        ActiveStep = new SequenceTutorialStepData();
    }

    [JsonConstructor]
    public TutorialSequenceData(SequenceTutorialStepData activeStep, bool completed)
    {
        ActiveStep = activeStep;
        Completed = completed;
    }
}
