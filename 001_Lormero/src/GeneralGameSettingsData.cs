/*
 * Per-map general settings: the score value credited by each of three upgrade kinds, and the guest
 * settings nested under "guestSettingsData".
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
[Serializable]
public class GeneralGameSettingsData
{
    /// <summary>
    /// The JSON key says ticket while the field says income. Only the key has to match the data, so
    /// the key can't be renamed without breaking existing data.
    /// </summary>
    [JsonProperty("ticketUpgradeScoreValue")]
    public readonly int IncomeUpgradeScoreValue;

    [JsonProperty("queueUpgradeScoreValue")]
    public readonly int QueueUpgradeScoreValue;

    [JsonProperty("capacityUpgradeScoreValue")]
    public readonly int CapacityUpgradeScoreValue;
    
    [JsonProperty("guestSettingsData")]
    public readonly MapGuestSettingsData GuestSettings;

    public GeneralGameSettingsData(int incomeUpgradeScoreValue, int queueUpgradeScoreValue, int capacityUpgradeScoreValue, MapGuestSettingsData guestSettings)
    {
        IncomeUpgradeScoreValue = incomeUpgradeScoreValue;
        QueueUpgradeScoreValue = queueUpgradeScoreValue;
        CapacityUpgradeScoreValue = capacityUpgradeScoreValue;
        GuestSettings = guestSettings;
    }
}
