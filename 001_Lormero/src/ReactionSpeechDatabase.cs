/*
 * Loads companion reaction speeches once from a JSON resource and answers lookups by map or by
 * guest reaction. The lazily created singleton parses the asset in its constructor.
 */
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

public class ReactionSpeechDatabase
{
    static ReactionSpeechDatabase instance;

    public static ReactionSpeechDatabase Instance => instance ?? (instance = new ReactionSpeechDatabase());

    ReactionTextsCollection collection;

    public ReactionSpeechDatabase()
    {
        var json = Resources.Load<TextAsset>("Balance/companion-reaction-speeches").text;
        collection = JsonConvert.DeserializeObject<ReactionTextsCollection>(json);
    }

    public NeutralReactionSpeech GetNeutralSpeeches(MapId mapId)
    {
        // First throws when no entry has this mapId; with duplicates, the earliest in the JSON
        // wins.
        return collection.NeutralSpeeches.First(x => x.MapId == mapId);
    }

    public ReactionSpeech Get(GuestReaction reaction)
    {
        // Same rule: a missing reaction type throws and duplicates resolve to the first.
        return collection.ReactionSpeeches.First(x => x.ReactionType == reaction);
    }

    /// <summary>
    /// Opt-in means only properties marked JsonProperty are read from the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    private class ReactionTextsCollection
    {
        [JsonProperty]
        public ReactionSpeech[] ReactionSpeeches{ get; set; }
        
        [JsonProperty(PropertyName = "neutralReactions")]
        public NeutralReactionSpeech[] NeutralSpeeches { get; set; }
    }
}
