using Newtonsoft.Json;
using Lormero;

/// <summary>
/// With opt-in serialization, only the two JsonProperty fields, the id and the value, are written
/// or read.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class RequirementData
{
    [JsonProperty] public readonly RequirementId Id;
    [JsonProperty] public readonly Number Value;

    public RequirementData(RequirementId id, Number value)
    {
        Id = id;
        Value = value;
    }
}
