/*
 * Root of the saved tutorial progress: the linear Main sequence and the independent Dynamic steps.
 * The JSON constructor keeps Main as given. A missing Dynamic value becomes an empty
 * TutorialDynamicData, so the dynamic sequence always has a list to work on.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class TutorialData
{
    [JsonProperty]
    public TutorialSequenceData Main { get; }

    [JsonProperty]
    public TutorialDynamicData Dynamic { get; }

    public TutorialData()
    {
        Main = new TutorialSequenceData();
        Dynamic = new TutorialDynamicData();
    }

    [JsonConstructor]
    public TutorialData(TutorialSequenceData main, TutorialDynamicData @dynamic)
    {
        Main = main;
        Dynamic = @dynamic ?? new TutorialDynamicData();
    }
}
