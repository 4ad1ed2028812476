/*
 * JSON data pairing a map with the texts a guest can say for a neutral reaction; only the
 * attributed properties are serialized, texts under "texts".
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class NeutralReactionSpeech
{
    [JsonProperty]
    public MapId MapId { get; }
    [JsonProperty("texts")]
    public string[] Speeches { get; }

    public NeutralReactionSpeech(MapId mapId, string[] speeches)
    {
        MapId = mapId;
        Speeches = speeches;
    }
}
