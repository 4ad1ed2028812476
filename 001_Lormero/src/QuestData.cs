/*
 * Serializable definition of one quest: its category, objective value, reward, title and
 * description terms, and requirements.
 */
using Newtonsoft.Json;
using Lormero;

[JsonObject(MemberSerialization.OptIn)]
public class QuestData
{
    [JsonProperty] public readonly int Id;
    /// <summary>
    /// Stored under the JSON name category instead of the field name.
    /// </summary>
    [JsonProperty("category")] public readonly QuestCategoryId CategoryId;
    [JsonProperty] public readonly Number ObjectiveValue;
    [JsonProperty] public readonly Currency Reward;
    [JsonProperty] public readonly string TitleTerm;
    [JsonProperty] public readonly string DescriptionTerm;
    [JsonProperty] public readonly RequirementData[] Requirements;

    public QuestData(int id, QuestCategoryId categoryId, Number objectiveValue, Currency reward, string titleTerm, string descriptionTerm, RequirementData[] requirements)
    {
        Id = id;
        CategoryId = categoryId;
        ObjectiveValue = objectiveValue;
        Reward = reward;
        TitleTerm = titleTerm;
        DescriptionTerm = descriptionTerm;
        // A null requirements array becomes an empty one, so Requirements is never null after
        // construction.
        Requirements = requirements ?? new RequirementData[0];
    }
}
