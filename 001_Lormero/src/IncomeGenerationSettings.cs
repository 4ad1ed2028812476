/*
 * Income settings holding one production multiplier. The serializable version takes it in the
 * constructor and never changes it; the test version has a settable multiplier that defaults to 1.
 * Both ignore OnUpdate subscriptions.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class IncomeGenerationSettings : IIncomeGenerationSettings, IEquatable<IncomeGenerationSettings>
{
    public event Action OnUpdate
    {
        add{ }
        remove{ }
    }
    
    [JsonProperty]
    public float ProductionMultiplier { get; }

    public IncomeGenerationSettings(float productionMultiplier) => ProductionMultiplier = productionMultiplier;

    public bool Equals(IncomeGenerationSettings other) => other != null && ProductionMultiplier == other.ProductionMultiplier;
}

public class TestIncomeGenerationSettings : IIncomeGenerationSettings
{
    public event Action OnUpdate
    {
        add { }
        remove { }
    }
    public float ProductionMultiplier { get; set; } = 1;
}
