/*
 * Holds one immutable achievement definition for Newtonsoft.Json. Opt-in mode serializes only the
 * five fields marked JsonProperty, and the constructor sets each of them once.
 */
using Newtonsoft.Json;
using Lormero;

[JsonObject(MemberSerialization.OptIn)]
public class AchievementData
{
    [JsonProperty] public readonly int Id;
    [JsonProperty] public readonly string GoogleId;
    [JsonProperty] public readonly string AppleId;
    /// <summary>
    /// This field is serialized under the key "category", not under the field name.
    /// </summary>
    [JsonProperty("category")] public readonly AchievementCategoryId CategoryId;
    [JsonProperty] public readonly Number ObjectiveValue;
    
    public AchievementData(int id, string googleId, string appleId, AchievementCategoryId categoryId, Number objectiveValue)
    {
        Id = id;
        GoogleId = googleId;
        AppleId = appleId;
        CategoryId = categoryId;
        ObjectiveValue = objectiveValue;
    }
}
