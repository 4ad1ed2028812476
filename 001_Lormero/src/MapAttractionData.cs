/*
 * Persisted save state for one workstation: its id and its income, capacity and queue levels,
 * serialized to JSON only through the opted-in properties. A new instance starts at default
 * levels.
 */
using System;
using Newtonsoft.Json;
using Lormero;

[JsonObject(MemberSerialization.OptIn)]
public class MapAttractionData
{
    [JsonProperty]
    public WorkstationId Id { get; private set; }
    [JsonProperty]
    public int IncomeLevel { get; set; }
    [JsonProperty]
    public int CapacityLevel { get; set; }
    [JsonProperty]
    public int QueueLevel { get; set; }

    private static readonly WorkstationId[] autoBuild = new WorkstationId[]
    {
        WorkstationId.Workstation1
    };

    public MapAttractionData(WorkstationId id)
    {
        Id = id;

        ResetToDefault();
    }

    public void OverrideId(WorkstationId newId)
    {
        Id = newId;
    }

    public void ResetToDefault()
    {
        // Workstations listed in autoBuild start at income level 1 and all others at 0.
        // MapAttractionModel.Build raises the level by one from here.
        if (autoBuild.Contains(Id))
        {
            IncomeLevel = 1;
        }
        else
        {
            IncomeLevel = 0;
        }

        CapacityLevel = 1;
        QueueLevel = 1;
    }
}
