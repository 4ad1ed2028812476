/*
 * Remote-configurable settings that list the per-step skip entries. Equality compares StepSettings
 * element by element and in order. The OnUpdate accessors discard every handler, so nothing
 * subscribed through this type is ever called.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class TutorialSettings : ITutorialSettings, IRemoteConfigurable<TutorialSettings>, IEquatable<TutorialSettings>
{
    public event Action OnUpdate
    {
        add { }
        remove { }
    }

    [JsonProperty]
    public TutorialStepSettings[] StepSettings { get; } = new TutorialStepSettings[0];

    public TutorialSettings(TutorialStepSettings[] stepSettings)
    {
        this.StepSettings = stepSettings;
    }

    public bool Equals(TutorialSettings other)
    {
        return other != null && StepSettings != null && StepSettings.SequenceEqual(other.StepSettings);
    }
}
