/*
 * Holds a speech term and an array of per-dialog skip flags, serialized through their fields, and
 * compares two settings by term and by their skip flags element by element.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.Fields)]
public class CompanionSpeechSettings : IEquatable<CompanionSpeechSettings>
{
    [JsonProperty]
    public readonly string SpeechTerm;
    [JsonProperty]
    public readonly bool[] DialogSkips;

    public CompanionSpeechSettings(string speechTerm, bool[] dialogSkips)
    {
        SpeechTerm = speechTerm;
        DialogSkips = dialogSkips;
    }

    /// <summary>
    /// The arrays are compared by content through SequenceEqual, so two settings built from
    /// separate arrays with equal flags count as equal.
    /// </summary>
    public bool Equals(CompanionSpeechSettings other) => other != null && 
                                                         SpeechTerm == other.SpeechTerm && 
                                                         DialogSkips != null &&
                                                         DialogSkips.SequenceEqual(other.DialogSkips);
}
