/*
 * Root of the game balance configuration, holding one MapBalanceData per map under the "Maps" key.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
[Serializable]
public class GameBalanceData : IRemoteConfigurable<GameBalanceData>, IEquatable<GameBalanceData>
{
    [JsonProperty("Maps")]
    public readonly MapBalanceData[] Maps;

    public GameBalanceData(MapBalanceData[] maps)
    {
        Maps = maps;
    }

    /// <summary>
    /// SequenceEqual needs the same count and the same order, and it judges each pair with
    /// MapBalanceData.Equals.
    /// </summary>
    public bool Equals(GameBalanceData other)
    {
        return Maps != null && Maps.SequenceEqual(other.Maps);
    }
}
