using System;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// Remote settings for one step: whole-step skip plus per-speech line skips.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class TutorialStepSettings : IEquatable<TutorialStepSettings>
{
    [JsonProperty]
    public readonly CompanionSpeechSettings[] SpeechSettings;

    [JsonProperty] private readonly string step;

    /// <summary>
    /// The step name is parsed ignoring case; names that do not parse give Invalid and match no
    /// step.
    /// </summary>
    public TutorialStepId Step
    {
        get
        {
            if (Enum.TryParse(step, true, out TutorialStepId result))
            {
                return result;
            }

            return TutorialStepId.Invalid;
        }
    }

    [JsonProperty] public readonly bool Skip;

    public TutorialStepSettings(CompanionSpeechSettings[] speechSettings, string step, bool skip)
    {
        this.step = step;
        this.SpeechSettings = speechSettings;
        this.Skip = skip;
    }

    public bool Equals(TutorialStepSettings other)
    {
        // A null speech array on this side is never equal, even to another null.
        return other != null
               && step == other.step
               && Skip == other.Skip
               && SpeechSettings != null && SpeechSettings.SequenceEqual(other.SpeechSettings);
    }
}
