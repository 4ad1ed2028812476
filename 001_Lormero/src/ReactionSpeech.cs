/*
 * JSON data holding the texts for one reaction type; opt-in serialization maps Speeches to "texts"
 * and deserializes through the marked constructor.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class ReactionSpeech
{
    [JsonProperty]
    public readonly GuestReaction ReactionType;
    [JsonProperty("texts")]
    public readonly string[] Speeches;

    [JsonConstructor]
    public ReactionSpeech(GuestReaction reactionType, string[] speeches)
    {
        ReactionType = reactionType;
        Speeches = speeches;
    }
}
