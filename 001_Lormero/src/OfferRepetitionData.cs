/*
 * Serializable pair of a popup type and its repetition options, with value equality over both.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// The options a popup cycles through each time it is shown.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class OfferRepetitionData : IEquatable<OfferRepetitionData>
{
    [JsonProperty]
    public readonly PopupType PopupType;
    [JsonProperty]
    public readonly RepetitionOption[] RepetitionOptions;

    public OfferRepetitionData(PopupType popupType, RepetitionOption[] repetitionOptions)
    {
        PopupType = popupType;
        RepetitionOptions = repetitionOptions;
    }

    public bool Equals(OfferRepetitionData other)
    {
        // Options are compared element by element in order, so the same options in a different
        // order count as different.
        return other != null && PopupType == other.PopupType && RepetitionOptions.SequenceEqual(other.RepetitionOptions);
    }
}
