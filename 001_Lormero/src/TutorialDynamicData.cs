/*
 * Saved progress of the dynamic tutorial steps, one TutorialStepData per step id. The JSON
 * constructor uses the given list as is. The parameterless constructor starts with an empty list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class TutorialDynamicData
{
    [JsonProperty]
    public List<TutorialStepData> Steps { get; set; }

    public TutorialDynamicData()
    {
        Steps = new List<TutorialStepData>();
    }

    [JsonConstructor]
    public TutorialDynamicData(List<TutorialStepData> steps)
    {
        Steps = steps;
    }
}
